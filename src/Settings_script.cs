/*
 * Binds the music and sound sliders to the saved volumes and forwards the settings buttons to
 * brandings and billing. Start loads the saved values into the sliders and applies them. On each
 * slider change the value is saved only when it differs from Sound_Manager's current volume, and
 * it is then applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings_script : MonoBehaviour {

    public Slider music_slider;
    public Slider sound_slider;
    public GameObject gdprObj;

    void Start()
    {
        // Setting value also fires the slider's change event if one is wired; the explicit calls
        // below apply the volumes either way.
        music_slider.value = user_data.Instance.musicVol;
        sound_slider.value = user_data.Instance.sfxVol;
        onMusic_change();
        onSound_change();
    }

    public void privacy_btn()
    {
        brandings.instance.privacy_btn();
    }

    public void contact_btn()
    {
        brandings.instance.contact_btn();
    }

    public void terms_btn()
    {
        brandings.instance.terms_btn();
    }

    public void restore_btn()
    {
        PluginInterface.BillingInstance.RestorePurchases();
    }

    public void onMusic_change()
    {
        // Saves only when the slider differs from the music volume already applied, so re-applying
        // an unchanged value writes nothing; the volume is applied in both cases.
        if (Sound_Manager.Instance.music_volume != music_slider.value)
        {
            user_data.Instance.musicVol = music_slider.value;
            user_data.Instance.save_game();
        }

        Sound_Manager.Instance.change_music_volume(music_slider.value);
    }

    public void onSound_change()
    {
        // Follows the same rule as the music slider, using the sound-effect volume.
        if (Sound_Manager.Instance.sound_volume != sound_slider.value)
        {
            user_data.Instance.sfxVol = sound_slider.value;
            user_data.Instance.save_game();
        }

        Sound_Manager.Instance.change_sfx_volume(sound_slider.value);
    }

    public void onShow_GDPR()
    {
        gdprObj.SetActive(true);
    }

    void Update()
    {
    }
}
