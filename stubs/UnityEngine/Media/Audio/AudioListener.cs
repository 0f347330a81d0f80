// Stand-in for Unity's UnityEngine.AudioListener and FFTWindow (outside code, not rebuilt): the master
// volume and pause flag; nothing is heard, so the spectrum is all zeros.
namespace UnityEngine
{
    /// <summary>
    /// The ears of the scene.
    /// </summary>
    public class AudioListener : Behaviour
    {
        /// <summary>Master volume from 0 to 1.</summary>
        public static float volume { get; set; } = 1f;

        /// <summary>Pauses all audio while set.</summary>
        public static bool pause { get; set; }

        /// <summary>
        /// The spectrum of what is heard, numSamples bins (a power of two from 64 to 8192).
        /// Headless nothing is heard: every bin is 0.
        /// </summary>
        public static float[] GetSpectrumData(int numSamples, int channel, FFTWindow window)
        {
            return new float[numSamples];
        }
    }

    /// <summary>
    /// Window shapes for spectrum analysis.
    /// </summary>
    public enum FFTWindow
    {
        Rectangular,
        Triangle,
        Hamming,
        Hanning,
        Blackman,
        BlackmanHarris
    }
}
