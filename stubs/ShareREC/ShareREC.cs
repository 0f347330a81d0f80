// Stand-in for the ShareREC screen-recording SDK, cn.sharerec.ShareREC (outside code, a native device plug-in): records "videos" as small local files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace cn.sharerec
{
    /// <summary>
    /// The recorder. StartRecorder begins a recording (nothing is captured from the screen); the time
    /// it runs unpaused is counted, and StopRecorder saves it as a local video: a small text file
    /// "&lt;id&gt;.mp4" in &lt;persistentDataPath&gt;/ShareREC (ids count up from 1). ListLocalVideos,
    /// GetLocalVideoPath, DeleteLocalVideo and ClearCache act on those files. With sound copying
    /// prepared, the recorder takes the microphone (Microphone.Start on the default device) and, once
    /// per frame while recording unpaused, hands the samples heard since the last frame to the game as
    /// the native plug-in does: SendMessage("GetAudioBuffer", hex) to the object named "ScreenRec",
    /// where hex is signed 16-bit little-endian PCM, two upper-case hex digits per byte, channels
    /// interleaved. The game gives them back through OfferSample. The Show methods stand for the
    /// SDK's own screens and only log.
    /// </summary>
    public class ShareREC
    {
        /// <summary>
        /// The name of the object that receives GetAudioBuffer.
        /// </summary>
        public const string ReceiverName = "ScreenRec";

        const string Extension = ".mp4";

        static bool soundCopying;
        static int soundChannels = 1;
        static int soundSampleRate = 44100;
        static bool recording;
        static bool paused;
        static float recordedSeconds;
        static long offeredBytes;
        static AudioClip micClip;
        static int micPosition;
        static ShareRECRunner runner;

        /// <summary>
        /// Asks the SDK to open its share page after an upload; the stand-in uploads nothing, so
        /// nothing changes.
        /// </summary>
        public static void setShareAfterUpload()
        {
        }

        /// <summary>
        /// True: the recorder works on this device.
        /// </summary>
        public static bool IsAvailable()
        {
            return true;
        }

        /// <summary>
        /// Makes the next recordings copy the microphone's sound: channel count and sample rate of the
        /// PCM handed to the game. bufferSize is not used: the stand-in hands one buffer per frame.
        /// </summary>
        public static void PrepareSoundCopying(int channelCount, int sampleRate, int bufferSize)
        {
            soundCopying = true;
            soundChannels = Math.Max(1, channelCount);
            soundSampleRate = Math.Max(1, sampleRate);
        }

        /// <summary>
        /// Starts a recording; does nothing while one is running.
        /// </summary>
        public static void StartRecorder()
        {
            DropIfRestarted();
            if (recording)
            {
                return;
            }
            if (runner == null)
            {
                GameObject go = new GameObject("[ShareREC]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<ShareRECRunner>();
            }
            recording = true;
            paused = false;
            recordedSeconds = 0f;
            offeredBytes = 0;
            micClip = null;
            if (soundCopying)
            {
                micClip = Microphone.Start(null, true, 1, soundSampleRate);
                micPosition = Microphone.GetPosition(null);
            }
        }

        public static void PauseRecorder()
        {
            DropIfRestarted();
            if (recording)
            {
                paused = true;
            }
        }

        /// <summary>
        /// Goes on with a paused recording; the sound heard while paused is skipped.
        /// </summary>
        public static void ResumeRecorder()
        {
            DropIfRestarted();
            if (recording && paused)
            {
                paused = false;
                if (micClip != null)
                {
                    micPosition = Microphone.GetPosition(null);
                }
            }
        }

        public static void StopRecorder()
        {
            DropIfRestarted();
            if (!recording)
            {
                return;
            }
            recording = false;
            paused = false;
            if (micClip != null)
            {
                Microphone.End(null);
                micClip = null;
            }
            long id = 1;
            foreach (long existing in ListLocalVideos())
            {
                id = Math.Max(id, existing + 1);
            }
            File.WriteAllText(PathOf(id), string.Format(CultureInfo.InvariantCulture,
                "ShareREC recording {0}\nseconds: {1:0.###}\naudio bytes: {2}\n", id, recordedSeconds, offeredBytes));
        }

        /// <summary>
        /// Takes the game's copy of the sound for the running recording.
        /// </summary>
        public static void OfferSample(byte[] data, int offset, int length)
        {
            if (recording && !paused && data != null)
            {
                offeredBytes += Math.Max(0, Math.Min(length, data.Length - offset));
            }
        }

        /// <summary>
        /// The ids of the saved videos, oldest first.
        /// </summary>
        public static long[] ListLocalVideos()
        {
            List<long> ids = new List<long>();
            foreach (string file in Directory.GetFiles(Folder(), "*" + Extension))
            {
                long id;
                if (long.TryParse(Path.GetFileNameWithoutExtension(file), NumberStyles.None,
                    CultureInfo.InvariantCulture, out id))
                {
                    ids.Add(id);
                }
            }
            ids.Sort();
            return ids.ToArray();
        }

        /// <summary>
        /// The file of a saved video, or null for an id that has none.
        /// </summary>
        public static string GetLocalVideoPath(long videoId)
        {
            string path = PathOf(videoId);
            return File.Exists(path) ? path : null;
        }

        public static void DeleteLocalVideo(long videoId)
        {
            string path = PathOf(videoId);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        public static void ClearCache()
        {
            foreach (long id in ListLocalVideos())
            {
                DeleteLocalVideo(id);
            }
        }

        /// <summary>
        /// The SDK's list of local videos (logs them).
        /// </summary>
        public static void ShowLocalVideos()
        {
            Debug.Log("ShareREC: local videos: " + string.Join(", ", Array.ConvertAll(ListLocalVideos(), PathOf)));
        }

        /// <summary>
        /// The SDK's player with the newest video (logs it).
        /// </summary>
        public static void ShowLastVideo()
        {
            long[] ids = ListLocalVideos();
            Debug.Log(ids.Length > 0 ? "ShareREC: playing " + PathOf(ids[ids.Length - 1]) : "ShareREC: no local video");
        }

        /// <summary>
        /// The SDK's share page for the newest video (logs it).
        /// </summary>
        public static void ShowShare()
        {
            long[] ids = ListLocalVideos();
            Debug.Log(ids.Length > 0 ? "ShareREC: share " + PathOf(ids[ids.Length - 1]) : "ShareREC: nothing to share");
        }

        /// <summary>
        /// One frame of the running recording: counts its time and hands over the sound.
        /// </summary>
        internal static void Tick(float dt)
        {
            if (!recording || paused)
            {
                return;
            }
            recordedSeconds += dt;
            if (micClip == null)
            {
                return;
            }
            int position = Microphone.GetPosition(null);
            int count = (position - micPosition + micClip.samples) % micClip.samples;
            if (count == 0)
            {
                return;
            }
            float[] samples = new float[count];
            micClip.GetData(samples, micPosition);
            micPosition = position;
            GameObject receiver = GameObject.Find(ReceiverName);
            if (receiver != null)
            {
                receiver.SendMessage("GetAudioBuffer", ToHex(samples), SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// Without the hidden object (never made, or destroyed when the host started over) no recording
        /// is running.
        /// </summary>
        static void DropIfRestarted()
        {
            if (runner == null)
            {
                recording = false;
                paused = false;
                micClip = null;
            }
        }

        static string ToHex(float[] samples)
        {
            byte[] bytes = new byte[samples.Length * soundChannels * 2];
            int b = 0;
            foreach (float sample in samples)
            {
                short value = (short)Math.Round(Math.Clamp(sample, -1f, 1f) * 32767f);
                for (int c = 0; c < soundChannels; c++)
                {
                    bytes[b++] = (byte)(value & 0xFF);
                    bytes[b++] = (byte)((value >> 8) & 0xFF);
                }
            }
            return Convert.ToHexString(bytes);
        }

        internal static string Folder()
        {
            string folder = Application.persistentDataPath + "/ShareREC";
            Directory.CreateDirectory(folder);
            return folder;
        }

        static string PathOf(long id)
        {
            return Folder() + "/" + id.ToString(CultureInfo.InvariantCulture) + Extension;
        }
    }

    /// <summary>
    /// The recorder's hidden object: runs the recording once per frame in real time.
    /// </summary>
    public sealed class ShareRECRunner : MonoBehaviour
    {
        void Update()
        {
            ShareREC.Tick(Time.unscaledDeltaTime);
        }
    }
}
