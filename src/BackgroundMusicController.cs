/*
 * Plays looping background music chosen by scene build index and crossfades between tracks with
 * two AudioSources. Start picks the scene index, using the stored continue level on scenes 0 and
 * 1, sets up the sources and subscribes to sceneLoaded. Each load then goes through
 * FindAndChangeTrack, which maps the index to a track, and ChangeTrack, which starts the clip on
 * the idle source in sync and runs CrossFade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Data;

public class BackgroundMusicController : MonoBehaviour
{
	public float CrossFadeDuration;
	public AudioClip[] BackgroundMusic;

	private AudioSource mainSource;
	private AudioSource secondSource;
	private bool IsMainSourceUsed;
	private int CurrentSceneIndex;
	/// <summary>
	/// -1 until the first track is chosen; ChangeTrack compares against it so the track already
	/// playing is not restarted.
	/// </summary>
	private int CurrentTrackIndex = -1;

	public void Start()
	{
		if (SceneManager.GetActiveScene().buildIndex == 0 || SceneManager.GetActiveScene().buildIndex == 1)
		{
			CurrentSceneIndex = StorageController.Instance.GetContinueLevelIndex();
		}
		else
		{
			CurrentSceneIndex = SceneManager.GetActiveScene().buildIndex;
		}

		mainSource = gameObject.GetComponent<AudioSource>();
		mainSource.loop = true;
		mainSource.volume = 1;
		mainSource.Play();

		// Routed to the main source's mixer group so both sources go through the same mixing.
		secondSource = gameObject.AddComponent<AudioSource>();
		secondSource.outputAudioMixerGroup = mainSource.outputAudioMixerGroup;
		secondSource.loop = true;
		secondSource.volume = 0;

		IsMainSourceUsed = true;

		SceneManager.sceneLoaded += SceneManager_sceneLoaded;
		FindAndChangeTrack(CurrentSceneIndex);
	}

	/// <summary>
	/// A changed scene or a reload of the same one picks the track from the loaded scene's index.
	/// </summary>
	private void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
	{
		if (arg0.buildIndex != CurrentSceneIndex)
		{
			CurrentSceneIndex = arg0.buildIndex;
			FindAndChangeTrack(arg0.buildIndex);
		}
		else
		{
			FindAndChangeTrack(arg0.buildIndex);
		}
	}

	/// <summary>
	/// Build indexes 6–8, 9–11, 12–14 and 15–17 pick tracks 0 to 3, as do scenes 2 to 5; -1 also
	/// picks track 0. E.g. level 10 gives track 1, and any other index keeps the current music. An
	/// exception, such as a track index past the array's end, retries the current track.
	/// </summary>
	public void FindAndChangeTrack(int level)
	{
		try
		{
			if ((level >= 6) && (level <= 8))
			{
				if (BackgroundMusic[0] != null)
				{
					ChangeTrack(0);
				}
			}
			else if ((level >= 9) && (level <= 11))
			{
				if (BackgroundMusic[1] != null)
				{
					ChangeTrack(1);
				}
			}
			else if ((level >= 12) && (level <= 14))
			{
				if (BackgroundMusic[2] != null)
				{
					ChangeTrack(2);
				}
			}
			else if ((level >= 15) && (level <= 17))
			{
				if (BackgroundMusic[3] != null)
				{
					ChangeTrack(3);
				}
			}
			else
			{
				switch (level)
				{
					case -1:
					case 2:
						ChangeTrack(0);
						break;
					case 3:
						ChangeTrack(1);
						break;
					case 4:
						ChangeTrack(2);
						break;
					case 5:
						ChangeTrack(3);
						break;
					default:
						break;
				}
			}
		}
		catch (System.Exception)
		{
			ChangeTrack(CurrentTrackIndex); //Default to current track on unassgined levels
		}
	}

	private void ChangeTrack(int trackIndex)
	{
		// The very first track starts directly on mainSource with no fade.
		if (mainSource.clip == null && secondSource.clip == null)
		{
			mainSource.clip = BackgroundMusic[trackIndex];
			mainSource.Play();
		}
		else if (trackIndex != CurrentTrackIndex)
		{
			//Sync Tracks and CrossFade
			if (IsMainSourceUsed)
			{
				secondSource.volume = 0;
				secondSource.clip = BackgroundMusic[trackIndex];
				// Copying the playback time keeps both tracks at the same position during the
				// fade.
				secondSource.time = mainSource.time;
				secondSource.Play();
				StartCoroutine(CrossFade());
			}
			else
			{
				mainSource.volume = 0;
				mainSource.clip = BackgroundMusic[trackIndex];
				mainSource.time = secondSource.time;
				mainSource.Play();
				StartCoroutine(CrossFade());
			}
		}

		CurrentTrackIndex = trackIndex;
	}

	/// <summary>
	/// Fades linearly over CrossFadeDuration seconds, one step per frame; e.g. with 2 s, both
	/// volumes are 0.5 after 1 s. Mathf.Lerp clamps progress past 1, so the last step lands on 0
	/// and 1. Then IsMainSourceUsed flips and the faded source stops.
	/// </summary>
	public IEnumerator CrossFade()
	{
		float time = 0;

		if (IsMainSourceUsed)
		{
			while (time <= CrossFadeDuration)
			{
				time += Time.deltaTime;
				float progress = time / CrossFadeDuration;

				mainSource.volume = Mathf.Lerp(1, 0, progress);
				secondSource.volume = Mathf.Lerp(0, 1, progress);
				yield return null;
			}

			IsMainSourceUsed = false;
			mainSource.Stop();
		}
		else
		{
			while (time <= CrossFadeDuration)
			{
				time += Time.deltaTime;
				float progress = time / CrossFadeDuration;

				mainSource.volume = Mathf.Lerp(0, 1, progress);
				secondSource.volume = Mathf.Lerp(1, 0, progress);
				yield return null;
			}

			IsMainSourceUsed = true;
			secondSource.Stop();
		}
	}
}
