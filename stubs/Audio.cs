// A plain stand-in for the Unity engine, which is not here: audio clips and sources, with no sound.
namespace UnityEngine
{
	public class AudioClip
	{
		public int samples;
		public int frequency;
	}

	/// <summary>
	/// Engine.RunFrame moves timeSamples on while it plays, and stops it at the clip's end.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		public float volume = 1f;
		public int timeSamples;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			timeSamples = 0;
		}

		public void Stop()
		{
			isPlaying = false;
			timeSamples = 0;
		}
	}
}
