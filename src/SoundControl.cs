/*
 * Plays sound effects and one background track by adding AudioSource components to its own
 * GameObject, with clips loaded through ResourceManager. Init must run first so that Instance is
 * set. Effect sources are tracked in a list and destroyed by Update once they stop. The background
 * source lives in BG and is replaced, not reused, whenever a new track starts. The play methods
 * return early when Player.main.SoundOpen is 1, unless PlaySoundBG is given skipControl.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 管理游戏所有声效
/// </summary>
public class SoundControl : MonoBehaviour
{
    AudioSource aus;
    AudioSource BG;
    /// <summary>
    /// Scratch reference that Update reuses for the source it is checking.
    /// </summary>
    AudioSource needToDestroy;

    public static SoundControl Instance;

    /// <summary>
    /// Effect sources still alive; Update removes and destroys each one that has stopped.
    /// </summary>
    private List<AudioSource> audioSources = new List<AudioSource>();

    public void Init()
    {
        Instance = this;
    }
    public void PlaySound(string s, float _pitch = 1f)
    {

        if (Player.main.SoundOpen == 1)
        {
            return;
        }
        ResourceManager.LoadRes(ResourceDefine.Sounds + s ,delegate (object[] args)
        {
             AudioClip ac = args[0] as AudioClip;

        //直接从Resources文件夹下加载
        aus = gameObject.AddComponent<AudioSource>();
       

        //添加一个AudioSource组件之后，将其组件加载进一个临时的变量里
        audioSources.Add(aus);//把创建的数据添加到存储数据的集合中
        aus.clip = ac;//将我们需要播放的声音加载到AudioSource中默认是Load all on awake的形式,还有另一天方式是directly form file
        aus.volume = 0.5f;
        aus.pitch = _pitch;
        aus.Play();
        aus.loop = false;
        });

      
    }

    public void ChangeSoundVolume()
    {
        if (BG == null)
        {
            return;
        }
        // Background volume scales with songOffset, so the default 0.5 gives 0.2.
        BG.volume = 0.4f * (float)Player.main.songOffset;
    }

    public void PlaySoundBG(string s, float _pitch = 1f, bool restart = false, float value = 0.02f, bool skipControl = false)
    {
        if (!skipControl && Player.main.SoundOpen == 1)
        {
            return;
        }

        // When the same clip name is already loaded and no restart is asked for, the current track
        // keeps playing instead of being reloaded.
        if (BG != null && s.Equals(BG.clip.name) && !restart)
        {
            return;
        }
        if (BG != null)
        {
            StopBG();
        }

        ResourceManager.LoadRes(ResourceDefine.OggSounds + s, delegate (object[] args)
        {
            AudioClip ac = args[0] as AudioClip;

            //直接从Resources文件夹下加载
            BG = gameObject.AddComponent<AudioSource>();
            BG.loop = true;
            BG.volume = value;
            BG.clip = ac;
            BG.pitch = _pitch;
            BG.Play();
        });
        
    }

    public AudioSource GetMainClip()
    {
        return BG;
    }

    /// <summary>
    /// Has no effect when sound is off or there is no background source.
    /// </summary>
    public void SetBGPitch(float _pitch = 0)
    {
        if (Player.main.SoundOpen == 1)
        {
            return;
        }
        if (BG == null)
        {
            return;
        }

        BG.pitch = _pitch;
    }


    public void StopBG()
    {

        Destroy(BG);

    }

    public void StopSound()
    {

        // Only the most recently created effect source, held in aus, is removed and destroyed.
        audioSources.Remove(aus);
        Destroy(aus);

    }

    public void PauseBG()
    {
        if (BG != null)
        {
            BG.Pause();
        }
    }

    public void GoOnBG()
    {
        if (BG != null)
        {
            BG.Play();
        }
    }

	void Update () 
    {
        //每一帧遍历当前集合中的音乐片
        for (int i = 0; i < audioSources.Count; i++)
        {//和foreach遍历没有区别，不过这样写更快
            //判断当前遍历到的音乐片是否已经放完
            //如果没有放完继续执行，如果放完了下一帧就会被销毁
            needToDestroy = audioSources[i];

            if (!needToDestroy.isPlaying)
            {
                audioSources.Remove(needToDestroy);//在下一帧移除这个集合的数据然后再销毁
                Destroy(needToDestroy);//将音乐片销毁
            }
               
        }
	}

    /// <summary>
    /// Plays a non-looping clip from the SympleOgg folder in the BG slot, so it replaces any
    /// background track that is running.
    /// </summary>
    public void PlaySoundSymple(string s, float _pitch = 1f, bool restart = false, float value = 0.06f)
    {

        if (Player.main.SoundOpen == 1)
        {
            return;
        }


        if (BG != null)
        {
            StopBG();
        }

        ResourceManager.LoadRes(ResourceDefine.SympleOggSounds + s, delegate (object[] args)
        {
             AudioClip ac = args[0] as AudioClip;

            //直接从Resources文件夹下加载
            BG = gameObject.AddComponent<AudioSource>();
            BG.loop = false;
            BG.volume = value;
            BG.clip = ac;
            BG.pitch = _pitch;
            BG.Play();

        });
    }

}
