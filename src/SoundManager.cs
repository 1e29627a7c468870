/*
 * Plays effects and background music and keeps one on/off switch for both. The switch is stored in
 * PlayerPrefs under isSound, on by default, and shown on a button with sprite 0 for on and 1 for
 * off. Clips come from GameFacade.Instance.SoundDic, so that data must be loaded before Start here
 * runs.
 */
using UnityEngine.UI;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [SerializeField]
    private AudioSource musicAudio;
    [SerializeField]
    private AudioSource soundAudio;
    [SerializeField]
    private Button soundBtn;
    [SerializeField]
    private Sprite[] sprites;

    private bool isSound;

    public void Start()
    {
        musicAudio.clip = GameFacade.Instance.SoundDic["back"];
        isSound = PlayerPrefs.GetInt("isSound", 1) == 1 ? true : false;
        ChangeSprite();
    }

    /// <summary>
    /// One AudioSource serves all effects, so a new clip cuts off the one playing.
    /// </summary>
    public void PlaySound(AudioClip clip)
    {
        if(isSound)
        {
            soundAudio.clip = clip;
            soundAudio.volume = 0.5f;
            soundAudio.Play();
        }
    }

    public void PlaySound()
    {
        AudioClip clip = GameFacade.Instance.SoundDic["click"];
        PlaySound(clip);
    }

    public void PlayBg()
    {
        if(isSound)
            PlayBg(GameFacade.Instance.SoundDic["back"]);
    }

    public void PlayBg(AudioClip clip)
    {
        if (isSound)
        {
            if (musicAudio.isPlaying)
            {
                musicAudio.Stop();
            }
            musicAudio.clip = clip;
            musicAudio.volume = 0.5f;
            musicAudio.Play();
        }
    }

    public void OnClick()
    {
        // The toggle is saved, then ChangeSprite applies it. Turning sound on plays the clock clip
        // and restarts the music; turning it off stops the music.
        isSound = !isSound;
        PlayerPrefs.SetInt("isSound", isSound ? 1 : 0);
        ChangeSprite();
    }

    private void ChangeSprite()
    {
        soundBtn.image.sprite = sprites[isSound ? 0 : 1];
        if (isSound)
        {
            PlaySound(GameFacade.Instance.SoundDic["clock"]);
            PlayBg();
        }
        else
        {
            if (musicAudio.isPlaying)
            {
                musicAudio.Stop();
            }

        }

    }
}
