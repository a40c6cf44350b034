using UnityEngine;

/// <summary>
/// Music and interface sounds. Every source is muted while the sound setting
/// (PlayerPrefs "Settings_Sound", 1 = on, set by MI_MenuMain) is off.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Link;

    public AudioSource sourceMusic;
    // Fight sound; Monster times its sound delay by this clip's length.
    public AudioSource sourceSound;
    public AudioSource sourceButtonClick;
    public AudioSource sourceShopBuy;

    void Awake()
    {
        Link = this;
        if (PlayerPrefs.GetInt("Settings_Sound") == 1)
        {
            onSound();
        }
        else
        {
            offSound();
        }
    }

    public void onSound()
    {
        SetMute(false);
    }

    public void offSound()
    {
        SetMute(true);
    }

    void SetMute(bool mute)
    {
        sourceMusic.mute = mute;
        sourceSound.mute = mute;
        sourceButtonClick.mute = mute;
        sourceShopBuy.mute = mute;
    }

    public void playMenuMusic()
    {
        sourceMusic.loop = true;
        if (!sourceMusic.isPlaying)
        {
            sourceMusic.Play();
        }
    }

    public void playButtonClick()
    {
        sourceButtonClick.Play();
    }

    public void playShopBuy()
    {
        sourceShopBuy.Play();
    }
}
