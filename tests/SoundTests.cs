/*
 * Checks that the persistent singleton's two audio sources cross-fade to a season's theme when a
 * level loads, that the first track follows the saved continue point, and that volume sliders
 * restore saved values on a later launch.
 */
using System.Linq;
using Assets.Data;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	[Fact]
	public void MusicCrossFadesToTheSeasonsTrack()
	{
		Launch();
		Host.Frame();
		AudioSource[] sources = UnitySingleton.Instance.gameObject.GetComponents<AudioSource>();
		Assert.Equal("Spring theme", sources[0].clip.name);
		Assert.True(sources[0].loop && sources[0].isPlaying);

		// Setting the time to 12 before loading level 10 shows that the new track starts at the
		// old playback position.
		sources[0].time = 12;
		Load(10);
		Assert.Equal("Summer theme", sources[1].clip.name);
		Assert.Equal(12, sources[1].time);
		// After 0.5 s the volumes stand at 0.48 and 0.52; after 1.5 s the old source has stopped
		// and the new one is at full volume.
		Host.Frames(2, 0.25f);
		Assert.Equal(0.48f, sources[0].volume, 3);
		Assert.Equal(0.52f, sources[1].volume, 3);
		Host.Frames(4, 0.25f);
		Assert.False(sources[0].isPlaying);
		Assert.Equal(1, sources[1].volume);

		// Loading level 11 starts no further clip on either source.
		Load(11);
		Host.Frames(6, 0.25f);
		Assert.Equal(new[] { 1, 1 }, sources.Select(s => s.played.Count));
	}

	[Fact]
	public void FirstTrackFollowsTheContinuePointAndAReloadKeepsTheLevelsTrack()
	{
		Launch();
		Storage.SetContinueLevelIndex(10);
		// Saving and launching again makes start-up read continue index 10 and pick the summer
		// theme.
		StorageController.Save();
		Launch();
		Host.Frame();
		AudioSource[] sources = UnitySingleton.Instance.gameObject.GetComponents<AudioSource>();
		Assert.Equal("Summer theme", sources[0].clip.name);
		Load(7);
		// Loading level 7 a second time keeps the spring theme on the second source.
		Load(7);
		Assert.Equal("Spring theme", sources[1].clip.name);
	}

	[Fact]
	public void VolumeSlidersShowSavedOrMixerValuesAndSaveChanges()
	{
		Launch();
		// On first launch the music slider shows -10 and the sfx preference holds -5.
		Assert.Equal(-10, Scenes.Sliders.MusicSlider.value);
		Assert.Equal(-5, PlayerPrefs.GetFloat("sfxVol"));
		Scenes.Sliders.SetMusicLevel(-20);
		Scenes.Sliders.SetSfxLevel(-30);
		Assert.Equal(-20, Scenes.Sliders.MasterMixer.exposed["musicVol"]);

		// The second launch reads the saved -20 and -30 back into both sliders and the mixer.
		Launch();
		Assert.Equal(-20, Scenes.Sliders.MusicSlider.value);
		Assert.Equal(-30, Scenes.Sliders.SfxSlider.value);
		Assert.Equal(-30, Scenes.Sliders.MasterMixer.exposed["sfxVol"]);
	}
}
