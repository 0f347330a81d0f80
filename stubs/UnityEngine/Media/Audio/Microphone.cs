// Stand-in for Unity's UnityEngine.Microphone (outside code, not rebuilt): one stand-in device that records
// into a clip as frames pass; what it "hears" is a tone whose loudness the host sets (Microphone.Loudness).
using System;

namespace UnityEngine
{
    /// <summary>
    /// The machine's microphone: one device, "Stand-in microphone". While recording, the clip fills
    /// with a 440 Hz sine of amplitude Loudness, sample by sample as time passes.
    /// </summary>
    public sealed class Microphone
    {
        const string DeviceName = "Stand-in microphone";
        const float ToneFrequency = 440f;

        static float loudness;
        static AudioClip recording;
        static bool looping;
        static bool isRecording;
        static float startTime;
        // Samples written since the recording began (not wrapped).
        static long written;

        Microphone()
        {
        }

        /// <summary>
        /// Host setting, not Unity's: the amplitude (0..1) of what the microphone hears from now on.
        /// </summary>
        public static float Loudness
        {
            get { return loudness; }
            set { loudness = Mathf.Clamp01(value); }
        }

        /// <summary>
        /// Starts recording into a new clip of lengthSec seconds at frequency; with loop the
        /// recording wraps to the clip's start, without it it ends when the clip is full. Returns
        /// null for a device that does not exist (null or "" is the default device).
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            if (!IsDevice(deviceName))
            {
                Debug.LogError("Starting microphone failed: no device " + deviceName);
                return null;
            }
            if (lengthSec <= 0 || frequency <= 0)
            {
                Debug.LogError("Microphone.Start: length and frequency must be above 0");
                return null;
            }
            recording = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            looping = loop;
            isRecording = true;
            startTime = Time.realtimeSinceStartup;
            written = 0;
            return recording;
        }

        /// <summary>Stops recording; the clip keeps what it holds.</summary>
        public static void End(string deviceName)
        {
            if (!IsDevice(deviceName)) return;
            CatchUp();
            isRecording = false;
        }

        public static bool IsRecording(string deviceName)
        {
            if (!IsDevice(deviceName)) return false;
            CatchUp();
            return isRecording;
        }

        /// <summary>
        /// The sample position the recording has reached in its clip; 0 when not recording.
        /// </summary>
        public static int GetPosition(string deviceName)
        {
            if (!IsDevice(deviceName)) return 0;
            CatchUp();
            if (!isRecording) return 0;
            return (int)(written % recording.samples);
        }

        static bool IsDevice(string deviceName)
        {
            return string.IsNullOrEmpty(deviceName) || deviceName == DeviceName;
        }

        /// <summary>
        /// Writes the samples heard since the last call: as many as the clock (realtimeSinceStartup,
        /// which the frame loop advances) says have passed.
        /// </summary>
        static void CatchUp()
        {
            if (!isRecording || recording == null) return;
            int length = recording.samples;
            int frequency = recording.frequency;
            if (Time.realtimeSinceStartup < startTime)
            {
                // The host's clock started over: go on from the samples already written.
                startTime = Time.realtimeSinceStartup - (float)written / frequency;
            }
            long due = (long)((Time.realtimeSinceStartup - startTime) * frequency);
            if (!looping && due >= length)
            {
                due = length;
            }
            long from = Math.Max(written, due - length);
            for (long i = from; i < due; i++)
            {
                float sample = loudness * (float)Math.Sin(2.0 * Math.PI * ToneFrequency * i / frequency);
                recording.WriteSample((int)(i % length), sample);
            }
            written = due;
            if (!looping && written >= length)
            {
                isRecording = false;
            }
        }
    }
}
