// Stand-in for Unity's UnityEngine.AudioSource (outside code, not rebuilt): keeps clip, volume, pitch, loop,
// time and isPlaying; time runs while playing and playback ends at the clip's end; no sound is made.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Plays a clip. Headless nothing is heard, but the play position runs on in real (unscaled) time
    /// times pitch, as Unity's audio does, and stops at the clip's end unless looping.
    /// </summary>
    public class AudioSource : Behaviour
    {
        [SerializeField] float m_Volume = 1f;
        float m_Time;
        bool m_Playing;
        bool m_Paused;
        // Seconds left of each PlayOneShot still sounding.
        readonly List<float> m_OneShots = new List<float>();

        [field: SerializeField]
        public AudioClip clip { get; set; }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        [field: SerializeField]
        public float pitch { get; set; } = 1f;

        [field: SerializeField]
        public bool loop { get; set; }

        /// <summary>
        /// Play position in seconds, kept while paused and set back to 0 by Stop; setting it moves
        /// the position within the clip.
        /// </summary>
        public float time
        {
            get { return clip != null ? m_Time : 0f; }
            set { m_Time = clip != null ? Mathf.Clamp(value, 0f, clip.length) : 0f; }
        }

        /// <summary>True while the clip or a one-shot sounds (false while paused).</summary>
        public bool isPlaying
        {
            get { return !m_Paused && (m_Playing || m_OneShots.Count > 0); }
        }

        /// <summary>
        /// Plays the clip: a paused source goes on from where it was, a playing one starts over, a
        /// stopped one starts at time.
        /// </summary>
        public void Play()
        {
            if (clip == null) return;
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            if (m_Playing && !m_Paused) m_Time = 0f;
            m_Playing = true;
            m_Paused = false;
            AudioPlayback.Add(this);
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_Time = 0f;
            m_OneShots.Clear();
        }

        /// <summary>Holds the clip and its one-shots where they are.</summary>
        public void Pause()
        {
            if (isPlaying) m_Paused = true;
        }

        /// <summary>
        /// Plays a clip once over whatever plays, without changing clip or time.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null) return;
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            m_OneShots.Add(clip.length);
            AudioPlayback.Add(this);
        }

        /// <summary>
        /// Moves the play position on by seconds of real time; false once nothing sounds any more.
        /// </summary>
        internal bool Advance(float seconds)
        {
            if (destroyed || !isActiveAndEnabled || !isPlaying) return false;
            float step = seconds * Mathf.Max(0f, pitch);
            if (m_Playing && clip != null)
            {
                m_Time += step;
                if (m_Time >= clip.length)
                {
                    if (loop && clip.length > 0f)
                    {
                        m_Time %= clip.length;
                    }
                    else
                    {
                        m_Playing = false;
                        m_Time = 0f;
                    }
                }
            }
            for (int i = m_OneShots.Count - 1; i >= 0; i--)
            {
                m_OneShots[i] -= step;
                if (m_OneShots[i] <= 0f) m_OneShots.RemoveAt(i);
            }
            return isPlaying;
        }

        private void OnDisable()
        {
            Stop();
        }
    }
}
