/*
 * Awake registers this component as the static instance, so other code reads the three volumes
 * through GetInstance and the getters.
 */
using UnityEngine;

/// <summary>
/// Singleton that holds the player's volumes, each from 0 to 1.
/// </summary>
public class ProfileManager : MonoBehaviour
{
	private static ProfileManager Instance = null;

	public float MusicVolume = 1f;

	public float EffectsVolume = 1f;

	public float VoiceVolume = 1f;

	/// <summary>
	/// Returns null until an instance has run Awake; if several wake, the last one wins.
	/// </summary>
	public static ProfileManager GetInstance()
	{
		return Instance;
	}

	private void Awake()
	{
		Instance = this;
	}

	public float GetMusicVolume()
	{
		return MusicVolume;
	}

	public float GetEffectsVolume()
	{
		return EffectsVolume;
	}

	public float GetVoiceVolume()
	{
		return VoiceVolume;
	}
}
