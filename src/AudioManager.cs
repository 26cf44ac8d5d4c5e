/*
 * Plays looping music, voice lines and sound effects for the scene through one shared instance
 * that other code reaches with GetInstance. Only one music track is active at a time, chosen by
 * CurrentMusicMode. Each frame Update calls UpdateMusic, which applies any duck fade and then
 * loops the track between its sample points. DuckMusic fades the music down to a tenth of the
 * profile volume and FinishDucking fades it back up, each over 0.25 seconds. Profile volumes are
 * read only after FinishInitializing has waited one frame past Awake, so music starts then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AudioManager : MonoBehaviour
{
	public enum MusicModeType
	{
		None = 0,
		Background = 1,
		Character = 2
	}
	public const int NumEffects = 6;

	/// <summary>
	/// Set in Awake; a later AudioManager's Awake replaces it.
	/// </summary>
	private static AudioManager Instance = null;

	protected AudioSource VoiceSource;

	protected List<AudioSource> EffectsSources;

	public AudioSource[] LevelEffects;

	public BackgroundTrack[] BackgroundTracks;

	public CharacterTrack[] CharacterTracks;

	public AudioSource PickUpSound;

	public AudioSource ReceiveSound;

	protected MusicModeType CurrentMusicMode;

	protected BackgroundTrack CurrentBackgroundTrack;

	protected CharacterTrack CurrentCharacterTrack;

	/// <summary>
	/// Start and end volumes of the current fade; UpdateMusic lerps between them while bMusicDucked
	/// is set.
	/// </summary>
	protected float DuckSource = 1f;

	protected float DuckDestination = 0.1f;

	/// <summary>
	/// True while a fade runs or the music is held down; bDuckingIn tells a fade down (true) from a
	/// fade back up (false).
	/// </summary>
	protected bool bMusicDucked = false;

	protected bool bDuckingIn = false;

	/// <summary>
	/// Seconds since the fade began; the play methods set it to 0.5, past the 0.25 s fade, so no
	/// fade is pending.
	/// </summary>
	protected float DuckTime = 0f;

	/// <summary>
	/// One callback shared by every delayed voice call; a newer call replaces one still waiting.
	/// </summary>
	protected PublicConstants.SimpleCallback OnVoicePlayCallback;

	protected ProfileManager CurrentProfile;

	public static AudioManager GetInstance()
	{
		// Logs a warning but still returns null when no instance has woken, so callers must check
		// the result.
		if (Instance == null)
		{
			Debug.LogWarning("**WARNING** No AudioManager present in scene!");
		}
		return Instance;
	}

	private void OnEnable()
	{
		Messenger<bool>.AddListener(MessengerMessageType.EndConversation, OnConversationEnd);
	}

	private void OnDisable()
	{
		Messenger<bool>.RemoveListener(MessengerMessageType.EndConversation, OnConversationEnd);
	}

	/// <summary>
	/// Any EndConversation message, whatever its value, drops the character music and goes back to
	/// the background track.
	/// </summary>
	private void OnConversationEnd(bool b)
	{
		StopCharacterTrack();
	}

	public AudioSource GetLevelEffect(string Name)
	{
		// Linear search by GameObject name; the first match wins and null means none.
		for (int index = 0; index < LevelEffects.Length; ++index)
		{
			if (LevelEffects[index].gameObject.name == Name)
			{
				return LevelEffects[index];
			}
		}
		return null;
	}

	private void Awake()
	{
		Instance = this;
		// The voice source reuses an AudioSource already on this object and adds one only if there
		// is none.
		VoiceSource = gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
		if (VoiceSource == null)
		{
			VoiceSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		}
		VoiceSource.playOnAwake = false;
		EffectsSources = new List<AudioSource>();

		// Builds six child objects named EffectSource0 to EffectSource5, each with its own
		// non-autoplaying AudioSource, kept in EffectsSources.
		for (int index = 0; index < NumEffects; ++index)
		{
			GameObject EffectSourceObject = new GameObject("EffectSource" + index);
			EffectSourceObject.transform.parent = gameObject.transform;
			AudioSource EffectSource = (AudioSource)EffectSourceObject.AddComponent(typeof(AudioSource));
			EffectSource.playOnAwake = false;
			EffectsSources.Add(EffectSource);
		}
		StartCoroutine(FinishInitializing());
	}

	private IEnumerator FinishInitializing()
	{
		// Waits one frame before fetching the profile. Until then CurrentProfile is null and the
		// mode is None (the enum's 0 default), so UpdateMusic touches no track.
		yield return 1;
		CurrentProfile = ProfileManager.GetInstance();
		InitializeMusic();
	}

	private void Update()
	{
		UpdateMusic();
	}

	public void PlayCharacterTrack(PublicConstants.Character C)
	{
		CharacterTrack characterTrack = null;
		// The loop does not stop at a match, so if several tracks share a character the last one
		// is used; with no match nothing changes.
		if (CharacterTracks != null && CharacterTracks.Length > 0)
		{
			for (int index = 0; index < CharacterTracks.Length; ++index)
			{
				if (CharacterTracks[index].Char == C)
				{
					characterTrack = CharacterTracks[index];
				}
			}
		}
		if (characterTrack != null)
		{
			// Stopping first sets the mode to None, so the old track is silenced before the new
			// one becomes current.
			StopCurrentTrack();
			CurrentCharacterTrack = characterTrack;
			CurrentCharacterTrack.Source.Play();
			CurrentCharacterTrack.Source.volume = CurrentProfile.GetMusicVolume();
			CurrentMusicMode = MusicModeType.Character;
			bMusicDucked = false;
			// Resetting the duck state drops any fade in progress; the volume starts at the
			// profile's music volume.
			bDuckingIn = true;
			DuckSource = CurrentCharacterTrack.Source.volume;
			DuckDestination = CurrentCharacterTrack.Source.volume;
			DuckTime = 0.5f;
			CurrentBackgroundTrack = null;
		}
	}

	/// <summary>
	/// When not ducked, the new volume applies at once. While ducked, it applies only once a fade
	/// down has finished (bDuckingIn with DuckTime past 0.25 s), and then it also becomes the held
	/// target. During a fade it is ignored, and in mode None nothing happens.
	/// </summary>
	public void SetMusicVolume(float MV)
	{
		switch (CurrentMusicMode)
		{
		case MusicModeType.Background:

			if (!bMusicDucked)
			{
				CurrentBackgroundTrack.Source.volume = MV;
			}
			else if (bDuckingIn && DuckTime > 0.25f)
			{
				CurrentBackgroundTrack.Source.volume = MV;
				DuckDestination = MV;
			}
			break;
		case MusicModeType.Character:

			if (!bMusicDucked)
			{
				CurrentCharacterTrack.Source.volume = MV;
			}
			else if (bDuckingIn && DuckTime > 0.25f)
			{
				CurrentCharacterTrack.Source.volume = MV;
				DuckDestination = MV;
			}
			break;
		}
	}

	/// <summary>
	/// Acts only in character mode; otherwise the call is ignored.
	/// </summary>
	public void StopCharacterTrack()
	{
		if (CurrentMusicMode == MusicModeType.Character)
		{
			StopCurrentTrack();
			// Returns to the first background track, starting from its beginning.
			PlayBackgroundTrack();
		}
	}

	private void StopCurrentTrack()
	{
		switch (CurrentMusicMode)
		{
		case MusicModeType.Background:
			CurrentBackgroundTrack.Source.Stop();
			break;
		case MusicModeType.Character:
			CurrentCharacterTrack.Source.Stop();
			break;
		}
		CurrentMusicMode = MusicModeType.None;
	}

	private void InitializeMusic()
	{
		CurrentMusicMode = MusicModeType.None;
		PlayBackgroundTrack();
	}

	/// <summary>
	/// Always picks BackgroundTracks[0]. With a null or empty array the mode is left as it was
	/// (None after StopCurrentTrack), so no music plays.
	/// </summary>
	private void PlayBackgroundTrack()
	{
		if (BackgroundTracks != null && BackgroundTracks.Length > 0)
		{
			CurrentBackgroundTrack = BackgroundTracks[0];
			CurrentBackgroundTrack.Source.Play();
			CurrentBackgroundTrack.Source.volume = CurrentProfile.GetMusicVolume();
			CurrentMusicMode = MusicModeType.Background;
			bMusicDucked = false;
			bDuckingIn = true;
			DuckSource = CurrentBackgroundTrack.Source.volume;
			DuckDestination = CurrentBackgroundTrack.Source.volume;
			DuckTime = 0.5f;
		}
	}

	private void UpdateMusic()
	{
		// Volume starts from the track's own level, so an unducked track keeps whatever
		// SetMusicVolume gave it.
		float Volume = 0f;
		switch (CurrentMusicMode)
		{
		case MusicModeType.Background:
			Volume = CurrentBackgroundTrack.Source.volume;
			break;
		case MusicModeType.Character:
			Volume = CurrentCharacterTrack.Source.volume;
			break;
		}
		if (bMusicDucked)
		{
			DuckTime += Time.deltaTime;
			// Example: fading from 1.0 to 0.1, at DuckTime 0.125 the volume is Lerp(1.0, 0.1, 0.5)
			// = 0.55.
			if (DuckTime <= 0.25f)
			{
				Volume = Mathf.Lerp(DuckSource, DuckDestination, DuckTime / 0.25f);
			}
			else
			{
				Volume = DuckDestination;
				// A finished fade back up ends ducking; a finished fade down keeps holding
				// DuckDestination every frame.
				if (!bDuckingIn)
				{
					bMusicDucked = false;
				}
			}
		}
		switch (CurrentMusicMode)
		{
		case MusicModeType.Background:
			CurrentBackgroundTrack.Source.volume = Volume;
			break;
		case MusicModeType.Character:
			CurrentCharacterTrack.Source.volume = Volume;
			break;
		}
		UpdateLooping();
	}

	/// <summary>
	/// Positions are in samples. When the track reaches EndPoint or has stopped, it restarts and
	/// jumps to LoopPoint. For example, LoopPoint 44100 and EndPoint 441000 repeat the stretch
	/// between those samples, and the part before LoopPoint plays only once.
	/// </summary>
	private void UpdateLooping()
	{
		switch (CurrentMusicMode)
		{
		case MusicModeType.Background:
			if (CurrentBackgroundTrack.Source.timeSamples >= CurrentBackgroundTrack.EndPoint ||
				!CurrentBackgroundTrack.Source.isPlaying)
			{
				CurrentBackgroundTrack.Source.Play();
				CurrentBackgroundTrack.Source.timeSamples = CurrentBackgroundTrack.LoopPoint;
			}
			break;
		case MusicModeType.Character:
			if (CurrentCharacterTrack.Source.timeSamples >= CurrentCharacterTrack.EndPoint ||
				!CurrentCharacterTrack.Source.isPlaying)
			{
				CurrentCharacterTrack.Source.Play();
				CurrentCharacterTrack.Source.timeSamples = CurrentCharacterTrack.LoopPoint;
			}
			break;
		}
	}

	public void DuckMusic()
	{
		// Starts a fade down unless the music is already going down or held there; a fade back up
		// in progress is reversed from its current volume.
		if (!bMusicDucked || !bDuckingIn)
		{
			switch (CurrentMusicMode)
			{
			case MusicModeType.Background:
				DuckSource = CurrentBackgroundTrack.Source.volume;
				// The target is a tenth of the profile's music volume, e.g. 0.8 gives 0.08.
				DuckDestination = CurrentProfile.GetMusicVolume() * 0.1f;
				bMusicDucked = true;
				bDuckingIn = true;
				DuckTime = 0f;
				break;
			case MusicModeType.Character:
				DuckSource = CurrentCharacterTrack.Source.volume;
				DuckDestination = CurrentProfile.GetMusicVolume() * 0.1f;
				bMusicDucked = true;
				bDuckingIn = true;
				DuckTime = 0f;
				break;
			}
		}
	}

	public void FinishDucking()
	{
		// Only reverses a fade down or a held duck. The fade back up ends at the profile's music
		// volume, after which UpdateMusic clears bMusicDucked.
		if (bMusicDucked && bDuckingIn)
		{
			switch (CurrentMusicMode)
			{
			case MusicModeType.Background:
				DuckSource = CurrentBackgroundTrack.Source.volume;
				DuckDestination = CurrentProfile.GetMusicVolume();
				bMusicDucked = true;
				bDuckingIn = false;
				DuckTime = 0f;
				break;
			case MusicModeType.Character:
				DuckSource = CurrentCharacterTrack.Source.volume;
				DuckDestination = CurrentProfile.GetMusicVolume();
				bMusicDucked = true;
				bDuckingIn = false;
				DuckTime = 0f;
				break;
			}
		}
	}

	/// <summary>
	/// Stops S only if it is listed. List.Remove then drops a single entry, so an S added by
	/// several PlayEffect calls stays listed for the rest.
	/// </summary>
	public void StopEffect(AudioSource S)
	{
		bool bFound = false;
		foreach (AudioSource A in EffectsSources)
		{
			if (A == S)
			{
				bFound = true;
				A.Stop();
			}
		}
		if (bFound)
		{
			EffectsSources.Remove(S);
		}
	}

	public void PlayPickUpEffect(float BaseVol)
	{
		if (PickUpSound != null)
		{
			PlayEffect(PickUpSound, BaseVol);
		}
	}

	public void PlayReceiveEffect(float BaseVol)
	{
		if (ReceiveSound != null)
		{
			PlayEffect(ReceiveSound, BaseVol);
		}
	}

	public void PlayEffect(AudioSource S, float BaseVol)
	{
		// S is added to the list on every call, and the volume is scaled after Play, e.g. BaseVol
		// 0.5 with an effects volume of 0.8 gives 0.4.
		EffectsSources.Add(S);
		S.Play();
		S.volume = BaseVol * CurrentProfile.GetEffectsVolume();
	}

	/// <summary>
	/// Every voice shares one source, so a new clip cuts off the one already playing.
	/// </summary>
	public AudioSource PlayVoice(AudioClip C)
	{
		VoiceSource.clip = C;
		VoiceSource.Play();
		VoiceSource.volume = CurrentProfile.GetVoiceVolume();
		return VoiceSource;
	}

	public AudioSource PlayVoice(AudioClip C, float fDelay)
	{
		// Passing null clears any callback still waiting from an earlier delayed call.
		return PlayVoice(C, fDelay, null);
	}

	public AudioSource PlayVoice(AudioClip C, float fDelay, PublicConstants.SimpleCallback CB)
	{
		OnVoicePlayCallback = CB;
		StartCoroutine(PlayVoiceLater(C, fDelay));
		return VoiceSource;
	}

	/// <summary>
	/// The clip is assigned at once but played only after fDelay seconds, with the callback run
	/// just before Play.
	/// </summary>
	private IEnumerator PlayVoiceLater(AudioClip C, float fDelay)
	{
		VoiceSource.clip = C;
		yield return new WaitForSeconds(fDelay);
		if (OnVoicePlayCallback != null)
		{
			OnVoicePlayCallback();
		}
		VoiceSource.Play();
		VoiceSource.volume = CurrentProfile.GetVoiceVolume();
	}
}
