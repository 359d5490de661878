// Stand-in for the Unity engine's audio and UI parts (AudioSource, AudioClip, AudioMixer, Text,
// Image, Slider, Dropdown): they keep their values; no sound is made and nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Audio;
using UnityEngine.Events;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1, time;
		public AudioMixerGroup outputAudioMixerGroup;
		public bool isPlaying { get; private set; }

		/// <summary>Every clip this source started, in order (the stand-in's own member).</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void Play()
		{
			isPlaying = clip != null;
			if (isPlaying) played.Add(clip);
		}

		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		/// <summary>The exposed parameters and their values (the stand-in's own member).</summary>
		public readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			if (!exposed.ContainsKey(name)) return false;
			exposed[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);
	}

	public class AudioMixerSnapshot : Object { }
	public class AudioMixerGroup : Object { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; }
	public class Image : Behaviour { }
	public class Slider : Behaviour { public float value; }

	public class Dropdown : Behaviour
	{
		int selected;
		public UnityEvent<int> onValueChanged = new UnityEvent<int>();

		public int value
		{
			get => selected;
			set
			{
				if (selected == value) return;
				selected = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
