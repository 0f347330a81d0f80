// Stand-in for the iTween library (outside code, not rebuilt): Hash and AudioTo, fading an AudioSource's volume and pitch.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// iTween's static entry points used by the game. AudioTo fades the AudioSource on a GameObject (or
/// the one given as "audiosource") to "volume" and/or "pitch" over "time" seconds (default 1) after
/// "delay" seconds (default 0), linearly, in scaled time. The start values are read when the fade
/// starts; the fade ends exactly on its targets. A fade that starts stops the other started fades of the
/// same AudioSource, and a fade whose AudioSource is destroyed ends quietly. Fades are advanced from
/// the Update of a hidden "[iTween]" object.
/// </summary>
public class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length; i += 2)
        {
            table.Add(args[i], args[i + 1]);
        }
        return table;
    }

    public static void AudioTo(GameObject target, Hashtable args)
    {
        if (target == null || args == null)
        {
            return;
        }
        AudioSource source = args["audiosource"] as AudioSource;
        if (source == null)
        {
            source = target.GetComponent<AudioSource>();
        }
        if (source == null)
        {
            Debug.LogError("iTween Error: AudioTo requires an AudioSource.");
            return;
        }
        AudioFade fade = new AudioFade();
        fade.source = source;
        fade.hasVolume = args.ContainsKey("volume");
        fade.endVolume = fade.hasVolume ? Convert.ToSingle(args["volume"]) : 0f;
        fade.hasPitch = args.ContainsKey("pitch");
        fade.endPitch = fade.hasPitch ? Convert.ToSingle(args["pitch"]) : 0f;
        fade.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        fade.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        iTweenRunner.Add(fade);
    }

    internal sealed class AudioFade
    {
        public AudioSource source;
        public bool hasVolume;
        public bool hasPitch;
        public float endVolume;
        public float endPitch;
        public float startVolume;
        public float startPitch;
        public float time;
        public float delay;
        public float elapsed;
        public bool started;
        public bool done;

        /// <summary>
        /// Advances the fade; the first call past the delay reads the start values.
        /// </summary>
        public void Advance(float dt, List<AudioFade> all)
        {
            elapsed += dt;
            if (elapsed < delay)
            {
                return;
            }
            if (!started)
            {
                started = true;
                startVolume = source.volume;
                startPitch = source.pitch;
                foreach (AudioFade other in all)
                {
                    if (other != this && other.started && other.source == source)
                    {
                        other.done = true;
                    }
                }
            }
            float f = time > 0f ? (elapsed - delay) / time : 1f;
            if (f >= 1f)
            {
                f = 1f;
                done = true;
            }
            if (hasVolume)
            {
                source.volume = f == 1f ? endVolume : startVolume + (endVolume - startVolume) * f;
            }
            if (hasPitch)
            {
                source.pitch = f == 1f ? endPitch : startPitch + (endPitch - startPitch) * f;
            }
        }
    }
}

/// <summary>
/// The hidden object that advances iTween's fades by Time.deltaTime every frame. A fade added during
/// an update begins on the next one. If the object has been destroyed, the old fades are dropped.
/// </summary>
public sealed class iTweenRunner : MonoBehaviour
{
    static readonly List<iTween.AudioFade> fades = new List<iTween.AudioFade>();
    static iTweenRunner runner;

    internal static void Add(iTween.AudioFade fade)
    {
        if (runner == null)
        {
            fades.Clear();
            GameObject go = new GameObject("[iTween]");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<iTweenRunner>();
        }
        fades.Add(fade);
    }

    void Update()
    {
        float dt = Time.deltaTime;
        foreach (iTween.AudioFade fade in fades.ToArray())
        {
            if (fade.done)
            {
                continue;
            }
            if (fade.source == null)
            {
                fade.done = true;
                continue;
            }
            fade.Advance(dt, fades);
        }
        fades.RemoveAll(f => f.done);
    }
}
