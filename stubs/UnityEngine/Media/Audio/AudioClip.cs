// Stand-in for Unity's UnityEngine.AudioClip (outside code, not rebuilt): a clip's length, channels and
// frequency, and sample data that starts silent (the microphone stand-in writes into its clips).
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Interleaved samples, made on first write; a clip nothing wrote into is silent.
        float[] m_Data;

        AudioClip()
        {
        }

        public int samples { get; private set; }

        public int channels { get; private set; }

        public int frequency { get; private set; }

        public float length
        {
            get { return frequency > 0 ? (float)samples / frequency : 0f; }
        }

        /// <summary>
        /// A silent clip of that many samples per channel. The stream flag changes nothing headless.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (lengthSamples <= 0) throw new ArgumentException("Length of created clip must be larger than 0");
            if (channels <= 0) throw new ArgumentException("Number of channels in created clip must be greater than 0");
            if (frequency <= 0) throw new ArgumentException("Frequency in created clip must be greater than 0");
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.channels = channels;
            clip.frequency = frequency;
            return clip;
        }

        /// <summary>
        /// Fills data with interleaved samples from offsetSamples on, wrapping round the clip's end.
        /// </summary>
        public bool GetData(float[] data, int offsetSamples)
        {
            if (data == null) return false;
            int total = samples * channels;
            int start = ((offsetSamples % samples + samples) % samples) * channels;
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = m_Data != null ? m_Data[(start + i) % total] : 0f;
            }
            return true;
        }

        /// <summary>
        /// Writes one sample (all channels) at a position of the clip; used by the microphone.
        /// </summary>
        internal void WriteSample(int position, float value)
        {
            if (m_Data == null) m_Data = new float[samples * channels];
            for (int c = 0; c < channels; c++)
            {
                m_Data[position * channels + c] = value;
            }
        }
    }
}
