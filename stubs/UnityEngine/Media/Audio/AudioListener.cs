// Stand-in for Unity's UnityEngine.AudioListener and FFTWindow (outside code, not rebuilt): the pause
// flag; nothing is heard, so the spectrum is all zeros.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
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
