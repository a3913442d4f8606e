/*
 * Applies the volume sliders and mute toggles to the shared audio mixer. Each value is written to
 * SoundManager's static volume, to the mixer's sfxVol or musicVol parameter, and to PlayerPrefs
 * under the same key. Slider values are passed to SetFloat unchanged, so the slider range is the
 * parameter's range.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SlidersMix : MonoBehaviour
{
	public AudioMixerGroup musicMix;
	public AudioMixerGroup SFXMix;
	public Slider MusicSlider;
    public Slider SFXSlider;

    public void VolumeSFX(float v)
    {
        SoundManager.volumeSFX = v;
        SFXMix.audioMixer.SetFloat("sfxVol", v);
        PlayerPrefs.SetFloat("sfxVol", v);
    }

    public void VolumeMusic(float v)
    {
        SoundManager.volumeMusic = v;
        musicMix.audioMixer.SetFloat("musicVol", v);
        PlayerPrefs.SetFloat("musicVol", v);
    }

    public void MuteSFX(bool b)
    {
        if (b == true)
        {
            // Muting writes -80, the bottom of Unity's mixer volume range, to all three places, so
            // the muted state is also saved. Unmuting writes back the current slider value.
            SoundManager.volumeSFX = -80;
            SFXMix.audioMixer.SetFloat("sfxVol", -80f);
            PlayerPrefs.SetFloat("sfxVol", -80f);
        }
        else
        {
            SoundManager.volumeSFX = SFXSlider.value;
            SFXMix.audioMixer.SetFloat("sfxVol", SFXSlider.value);
            PlayerPrefs.SetFloat("sfxVol", SFXSlider.value);
        }
    }

    public void MuteMusic(bool b)
    {
        if (b == true)
        {
            SoundManager.volumeMusic = -80;
            musicMix.audioMixer.SetFloat("musicVol", -80f);
            PlayerPrefs.SetFloat("musicVol", -80f);
        }
        else
        {
            SoundManager.volumeMusic = MusicSlider.value;
            musicMix.audioMixer.SetFloat("musicVol", MusicSlider.value);
            PlayerPrefs.SetFloat("musicVol", MusicSlider.value);
        }
    }
}
