using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flip-book animation of a skin: shows the run or stand frames on the Image of its object,
/// looping at a fixed rate. In the air (up, down) it holds the frame it was on. Disabling the
/// component stops the flipping; setting AniState still shows the new state's first frame.
/// </summary>
public class FrameMovie : MonoBehaviour
{
    const float FrameTime = 1f / 12f;

    public Sprite[] run;
    public Sprite[] stand;

    AniState aniState = AniState.run;
    int frame;
    float elapsed;
    Image image;

    /// <summary>
    /// Changing the state restarts the animation at the new state's first frame.
    /// </summary>
    public AniState AniState
    {
        get { return aniState; }
        set
        {
            if (value == aniState)
            {
                return;
            }
            aniState = value;
            if (Frames() != null)
            {
                frame = 0;
                elapsed = 0;
                ShowFrame();
            }
        }
    }

    void Awake()
    {
        image = GetComponent<Image>();
    }

    void Start()
    {
        ShowFrame();
    }

    void Update()
    {
        Sprite[] frames = Frames();
        if (frames == null || frames.Length == 0)
        {
            return;
        }
        elapsed += Time.deltaTime;
        while (elapsed >= FrameTime)
        {
            elapsed -= FrameTime;
            frame = (frame + 1) % frames.Length;
        }
        ShowFrame();
    }

    /// <summary>
    /// The frames that play in the current state; null in the air, where the frame holds.
    /// </summary>
    Sprite[] Frames()
    {
        switch (aniState)
        {
            case AniState.run:
                return run;
            case AniState.stand:
                return stand;
            default:
                return null;
        }
    }

    void ShowFrame()
    {
        Sprite[] frames = Frames();
        if (frames == null || frames.Length == 0)
        {
            return;
        }
        if (image != null)
        {
            image.sprite = frames[frame % frames.Length];
        }
    }
}
