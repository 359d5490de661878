/*
 * Keeps the music and effects sliders, the exposed mixer parameters musicVol and sfxVol, and
 * PlayerPrefs in step. Awake loads each volume from PlayerPrefs, or on first run from the mixer's
 * current value, then applies it and sets the sliders. Each Set method writes to both the mixer
 * and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class AudioSliderController : MonoBehaviour
{
	public AudioMixer MasterMixer;
	public Slider MusicSlider;
	public Slider SfxSlider;

	public void Awake()
	{
		float[] values = LoadVolumeValues();
		MusicSlider.value = values[0];
		SfxSlider.value = values[1];
	}

	public void Start()
	{
		// Awake has stored both keys by now, so these reapply the saved values to the mixer.
		SetMusicLevel(PlayerPrefs.GetFloat("musicVol"));
		SetSfxLevel(PlayerPrefs.GetFloat("sfxVol"));
	}

	public void SetSfxLevel(float newValue)
	{
		MasterMixer.SetFloat("sfxVol", newValue);
		PlayerPrefs.SetFloat("sfxVol", newValue);
	}

	public void SetMusicLevel(float newValue)
	{
		MasterMixer.SetFloat("musicVol", newValue);
		PlayerPrefs.SetFloat("musicVol", newValue);
	}

	private float[] LoadVolumeValues()
	{
		float[] volumes = new float[2];

		if (PlayerPrefs.HasKey("musicVol"))
		{
			volumes[0] = PlayerPrefs.GetFloat("musicVol");
			SetMusicLevel(volumes[0]);
		}
		else
		{
			volumes[0] = GetMixerFloat("musicVol");
			PlayerPrefs.SetFloat("musicVol", volumes[0]);
			SetMusicLevel(volumes[0]);
		}

		if (PlayerPrefs.HasKey("sfxVol"))
		{
			volumes[1] = PlayerPrefs.GetFloat("sfxVol");
			SetSfxLevel(volumes[1]);
		}
		else
		{
			volumes[1] = GetMixerFloat("sfxVol");
			PlayerPrefs.SetFloat("sfxVol", volumes[1]);
			SetSfxLevel(volumes[1]);
		}

		return volumes;
	}

	private float GetMixerFloat(string mixer)
	{
		float value = 0f;
		MasterMixer.GetFloat(mixer, out value);
		return value;
	}
}
