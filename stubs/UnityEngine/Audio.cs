// Stands in for the Unity engine (UnityEngine.dll): audio clips and sources (silent; a clip plays for its length in game time).
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { _name = name, length = (float)lengthSamples / frequency };
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		[NonSerialized] double playedAt = -1;

		public void Play() => playedAt = clip != null ? Engine.time : -1;
		public void Stop() => playedAt = -1;
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public bool isPlaying => playedAt >= 0 && clip != null && Engine.time - playedAt < clip.length;
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1;
	}
}
