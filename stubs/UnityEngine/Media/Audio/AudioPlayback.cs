// Stand-in for Unity's audio mixer thread (outside code, not rebuilt): a hidden object that moves the play
// position of every sounding AudioSource on each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Lives on the hidden object "[Audio]", made when something first plays.
    /// </summary>
    internal class AudioPlayback : MonoBehaviour
    {
        static AudioPlayback instance;
        readonly List<AudioSource> playing = new List<AudioSource>();

        /// <summary>
        /// Puts a source on the list of sounding ones, making the hidden object when needed.
        /// </summary>
        internal static void Add(AudioSource source)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[Audio]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<AudioPlayback>();
            }
            if (!instance.playing.Contains(source)) instance.playing.Add(source);
        }

        private void Update()
        {
            if (AudioListener.pause) return;
            float dt = Time.unscaledDeltaTime;
            foreach (AudioSource source in playing.ToArray())
            {
                if (!source.Advance(dt)) playing.Remove(source);
            }
        }
    }
}
