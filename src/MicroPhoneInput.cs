using UnityEngine;

/// <summary>
/// The microphone reader. There is one microphone, so the recording is shared by every reader;
/// getInstance gives the reader in the scene (the main camera's MicroPhoneInput1) or makes a
/// hidden one. Volume is the peak of the latest samples on a 0 to 100 scale: the runner's
/// thresholds are 20 and 60 on three times the volume, the hero's 1 to 100.
/// </summary>
public class MicroPhoneInput : MonoBehaviour
{
    const int Frequency = 44100;
    const int ClipSeconds = 1;
    /// <summary>
    /// About one frame of sound at 60 frames a second.
    /// </summary>
    const int Window = 1024;

    static MicroPhoneInput instance;
    static AudioClip clip;
    static readonly float[] samples = new float[Window];

    public static MicroPhoneInput getInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<MicroPhoneInput>();
        }
        if (instance == null)
        {
            var go = new GameObject("[MicroPhoneInput]");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<MicroPhoneInput>();
        }
        return instance;
    }

    protected void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public bool IsRecording
    {
        get { return clip != null && Microphone.IsRecording(null); }
    }

    /// <summary>
    /// Starts the default microphone into a looping one-second clip; does nothing while it runs.
    /// </summary>
    public void StartRecord()
    {
        if (IsRecording)
        {
            return;
        }
        clip = Microphone.Start(null, true, ClipSeconds, Frequency);
    }

    public void StopMicroRecord()
    {
        Microphone.End(null);
        clip = null;
    }

    /// <summary>
    /// 100 times the largest absolute sample among the latest Window samples; 0 when not
    /// recording. The window may reach back across the loop's end, where GetData wraps round.
    /// </summary>
    public float Volume
    {
        get
        {
            if (!IsRecording)
            {
                return 0;
            }
            int offset = Microphone.GetPosition(null) - Window;
            if (offset < 0)
            {
                offset += clip.samples;
            }
            clip.GetData(samples, offset);
            float peak = 0;
            for (int i = 0; i < samples.Length; i++)
            {
                float level = Mathf.Abs(samples[i]);
                if (level > peak)
                {
                    peak = level;
                }
            }
            return peak * 100f;
        }
    }
}
