using UnityEngine;

/// <summary>
/// Central audio player. Start registers the singleton and applies the music and effect volumes
/// saved in user_data. play_sfx maps short keys to clips played on the effect source, and the mute
/// methods toggle a flag and mirror it onto the matching AudioSource.
/// </summary>
public class Sound_Manager : MonoBehaviour
{
    public static Sound_Manager Instance;
    public float music_volume;
    public float sound_volume;
    public AudioSource Music_source;
    public AudioSource sound_source;

    public bool music_on;
    public bool sfx_on;

    public AudioClip background_music;
    public AudioClip back_btn;
    public AudioClip complete_lvl;
    public AudioClip pack_comp;
    public AudioClip menu_btn;
    public AudioClip restart;
    public AudioClip tileselect;
    public AudioClip usehint;
    public AudioClip wordfound;

    void Start()
    {
        // Instance is assigned only here, so it stays null until this component's Start has run.
        Instance = this;
        // Reading user_data.Instance creates and loads the save object if none exists yet.
        music_volume = user_data.Instance.musicVol;
        change_music_volume(music_volume);
        sound_volume = user_data.Instance.sfxVol;
        change_sfx_volume(sound_volume);
    }

    public void start_music()
    {
        Music_source.clip = background_music;
        Music_source.Play();
    }

    public void play_sfx(string sfx)
    {
        // Keys are matched exactly, and an unrecognized key plays nothing; PlayOneShot lets
        // several effects overlap on the one source.
        switch (sfx)
        {
            case "back":
                {
                    sound_source.PlayOneShot(back_btn);
                    break;
                }
            case "comp":
                {
                    sound_source.PlayOneShot(complete_lvl);
                    break;
                }
            case "pack":
                {
                    sound_source.PlayOneShot(pack_comp);
                    break;
                }
            case "menu":
                {
                    sound_source.PlayOneShot(menu_btn);
                    break;
                }
            case "restart":
                {
                    sound_source.PlayOneShot(restart);
                    break;
                }
            case "select":
                {
                    sound_source.PlayOneShot(tileselect);
                    break;
                }
            case "hint":
                {
                    sound_source.PlayOneShot(usehint);
                    break;
                }
            case "found":
                {
                    sound_source.PlayOneShot(wordfound);
                    break;
                }
        }
    }

    

    /// <summary>
    /// Changes only the live AudioSource; the stored user_data.musicVol is not updated here.
    /// </summary>
    public void change_music_volume(float to)
    {
        Music_source.volume = to;
    }

    /// <summary>
    /// Each call flips music_on and mutes the source when it becomes false, so calling twice
    /// restores the original state.
    /// </summary>
    public void mute_music()
    {
        if (music_on)
        {
            music_on = false;
        }
        else
        {
            music_on = true;
        }
        Music_source.mute = !music_on;
    }

    public void change_sfx_volume(float to)
    {
        sound_source.volume = to;
    }

    public void mute_sounds()
    {
        if(sfx_on)
        {
            sfx_on = false;
        }
        else
        {
            sfx_on = true;
        }
        sound_source.mute = !sfx_on;
    }

    void Update()
    {
        
    }
}
