// Part of the stand-in for the Unity engine (stubs/UnityEngine): not the engine, but own code written from
// the project's callers. Audio sources, clips and filters as data; no sound is ever played.

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
			=> new AudioClip { name = name };
	}

	// Play marks the source as playing until Stop (or until it is disabled); nothing is heard.
	public class AudioSource : Behaviour
	{
		float m_Volume = 1f;
		bool m_Playing;

		public AudioClip clip { get; set; }
		public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
		public bool isPlaying => m_Playing && isActiveAndEnabled;

		public void Play() => m_Playing = true;
		public void Stop() => m_Playing = false;

		void OnDisable() => m_Playing = false;
	}

	// The reverb's levels, in millibels, only held.
	public class AudioReverbFilter : Behaviour
	{
		public float dryLevel { get; set; }
		public float roomHF { get; set; } = -100f;
		public float roomLF { get; set; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object { }
}
