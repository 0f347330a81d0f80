/*
 * Plays the game's sounds through a lazily created manager. Reading Instance with no live instance
 * instantiates the SoundMgr resource prefab. Background music fades in and out through iTween on
 * bgMusic, and effects play as one-shots on audioSrc at the shared volume.
 */
using UnityEngine;
using System.Collections;

public class GameSoundMgr : MonoBehaviour {
    [Range(0,1)]
    public float volume = 1;

    public AudioClip music;
    public AudioSource bgMusic;
    public AudioSource audioSrc;

    public AudioClip btnClip;
    public AudioClip dieClip;
    public AudioClip endClip;
    public AudioClip jumpClip;


    public static GameSoundMgr instance;
    public static GameSoundMgr Instance
    {
        get
        {
            // Created on first access, so callers never need the manager placed in the scene.
            if (instance == null)
            {
                GameObject prefab = Instantiate(Resources.Load("SoundMgr")) as GameObject;
                instance = prefab.GetComponent<GameSoundMgr>();
            }
            return instance;
        }
    }

    public void PlayBGSound()
    {
        // Calling this again while music plays does nothing. Otherwise the music starts at volume
        // 0 and fades to volume over 0.5 s after a 0.2 s delay.
        if(!bgMusic.isPlaying)
        {
            bgMusic.clip = music;
            bgMusic.volume = 0;
            bgMusic.Play();
            iTween.AudioTo(bgMusic.gameObject, iTween.Hash("volume", volume, "time", 0.5f,"delay",0.2f));
        }
    }
    public void StopBGSound()
    {
        iTween.AudioTo(bgMusic.gameObject, iTween.Hash("volume",0, "time", 0.5f));
        StartCoroutine(stopBGSound());
    }
    IEnumerator stopBGSound()
    {
        // Stops at 0.45 s, just before the 0.5 s fade ends, and clears the clip so PlayBGSound
        // reassigns it.
        yield return new WaitForSeconds(0.45f);
        bgMusic.Stop();
        bgMusic.clip = null;
    }

    void PlaySound(AudioClip clip)
    {
        audioSrc.PlayOneShot(clip,volume);
    }
    public void PlayBtnSound()
    {
        PlaySound(btnClip);
    }
    public void PlayDieSound()
    {
        PlaySound(dieClip);
    }
    public void PlayFinishSound()
    {
        PlaySound(endClip);
    }
    public void PlayJumpSound()
    {
        PlaySound(jumpClip);
    }
}
