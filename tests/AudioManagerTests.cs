/*
 * Tests AudioManager on a small scene: one looping background track, two character themes and a
 * ProfileManager whose music, effects and voice volumes the sources should follow. Start builds
 * the scene and runs one 0.1 s frame, which moves each playing 1000 Hz clip on by 100 samples.
 * Scene's Dispose unloads everything after each test.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AudioManagerTests : Scene
{
	private ProfileManager Profile;
	private AudioManager Audio;
	private AudioSource Background;

	/// <summary>
	/// A clip of 10 s at 1000 Hz, so a frame of 0.1 s moves it on 100 samples.
	/// </summary>
	private static AudioSource AddSource(string Name)
	{
		AudioSource S = Add<AudioSource>(Name);
		S.clip = new AudioClip { samples = 10000, frequency = 1000 };
		return S;
	}

	/// <summary>
	/// The background loops from sample 1000 at sample 5000; both themes are BleedingHeart's.
	/// </summary>
	private void Start(float MusicVolume)
	{
		Profile = Add<ProfileManager>("ProfileManager");
		Profile.MusicVolume = MusicVolume;
		Profile.EffectsVolume = 0.8f;
		Profile.VoiceVolume = 0.7f;
		Audio = Add<AudioManager>("AudioManager");
		BackgroundTrack Track = Add<BackgroundTrack>("Background");
		Track.Source = Background = AddSource("BackgroundSource");
		Track.LoopPoint = 1000;
		Track.EndPoint = 5000;
		Audio.BackgroundTracks = new BackgroundTrack[] { Track };
		// Both themes name BleedingHeart, so the conversation test shows which of two matching
		// tracks plays.
		Audio.CharacterTracks = new CharacterTrack[2];
		for (int index = 0; index < 2; ++index)
		{
			Audio.CharacterTracks[index] = Add<CharacterTrack>("Theme");
			Audio.CharacterTracks[index].Char = PublicConstants.Character.BleedingHeart;
			Audio.CharacterTracks[index].Source = AddSource("ThemeSource");
		}
		Engine.RunFrame(0.1f);
	}

	private AudioSource Theme(int Index)
	{
		return Audio.CharacterTracks[Index].Source;
	}

	[Fact]
	public void BackgroundMusicStartsAFrameLaterAndLoops()
	{
		Start(0.8f);
		Assert.Same(Audio, AudioManager.GetInstance());
		// EffectsSources is private and is read by reflection. Six sources, EffectSource0 to
		// EffectSource5, are expected.
		List<AudioSource> Pool = (List<AudioSource>)typeof(AudioManager).GetField("EffectsSources", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Audio);
		Assert.Equal(new[] { "EffectSource0", "EffectSource1", "EffectSource2", "EffectSource3", "EffectSource4", "EffectSource5" }, Pool.ConvertAll(S => S.gameObject.name));
		Assert.True(Background.isPlaying);
		Assert.Equal(0.8f, Background.volume);
		// From EndPoint, the result 1100 is LoopPoint 1000 plus the frame's 100 samples. After a
		// Stop, the next frame again gives 1100, so a stopped background restarts from its loop
		// point.
		Background.timeSamples = 5000;
		Engine.RunFrame(0.1f);
		Assert.Equal(1100, Background.timeSamples);
		Background.Stop();
		Engine.RunFrame(0.1f);
		Assert.True(Background.isPlaying);
		Assert.Equal(1100, Background.timeSamples);
	}

	[Fact]
	public void CharacterThemeReplacesTheMusicUntilTheConversationEnds()
	{
		Start(0.8f);
		// With no theme playing, EndConversation leaves the background still 100 samples in.
		Messenger<bool>.Broadcast(MessengerMessageType.EndConversation, true);
		Assert.Equal(100, Background.timeSamples);
		// No track is for Consuela, so the background plays on. For BleedingHeart, the second
		// matching theme plays at music volume and the background stops.
		Audio.PlayCharacterTrack(PublicConstants.Character.Consuela);
		Assert.True(Background.isPlaying);
		Audio.PlayCharacterTrack(PublicConstants.Character.BleedingHeart);
		Assert.False(Background.isPlaying);
		Assert.False(Theme(0).isPlaying);
		Assert.True(Theme(1).isPlaying);
		Assert.Equal(0.8f, Theme(1).volume);
		Messenger<bool>.Broadcast(MessengerMessageType.EndConversation, true);
		Assert.False(Theme(1).isPlaying);
		Assert.True(Background.isPlaying);
	}

	[Fact]
	public void MusicVolumeWaitsForADuckDownToFinish()
	{
		Start(0.8f);
		Audio.SetMusicVolume(0.5f);
		Assert.Equal(0.5f, Background.volume);
		// During the duck, a new music volume is not applied. After 0.3 s in all, the same call
		// takes effect.
		Audio.DuckMusic();
		Engine.RunFrame(0.1f);
		float Ducking = Background.volume;
		Audio.SetMusicVolume(0.9f);
		Assert.Equal(Ducking, Background.volume);
		Engine.RunFrame(0.2f);
		Audio.SetMusicVolume(0.9f);
		Engine.RunFrame(0.1f);
		Assert.Equal(0.9f, Background.volume);
	}

	[Fact]
	public void DuckingFadesDownAndBackUp()
	{
		Start(1f);
		Audio.DuckMusic();
		Engine.RunFrame(0.125f);
		// 0.55 is halfway from 1 to 0.1 after 0.125 s, which fits a linear fade over 0.25 s. By
		// 0.325 s the volume holds at 0.1.
		Assert.Equal(0.55f, Background.volume, 4);
		Engine.RunFrame(0.2f);
		Assert.Equal(0.1f, Background.volume, 4);
		Audio.FinishDucking();
		Engine.RunFrame(0.3f);
		Assert.Equal(1f, Background.volume, 4);
		Audio.SetMusicVolume(0.3f);
		Engine.RunFrame(0.1f);
		Assert.Equal(0.3f, Background.volume);
	}

	[Fact]
	public void EffectsPlayAtTheProfileVolumeAndStop()
	{
		Start(0.8f);
		AudioSource Door = Add<AudioSource>("Door");
		Audio.LevelEffects = new AudioSource[] { Add<AudioSource>("Bell"), Door };
		Assert.Same(Door, Audio.GetLevelEffect("Door"));
		Assert.Null(Audio.GetLevelEffect("Horn"));
		// Effect volume is the given scale times EffectsVolume: 0.5 * 0.8 = 0.4.
		Audio.PlayEffect(Door, 0.5f);
		Assert.True(Door.isPlaying);
		Assert.Equal(0.4f, Door.volume, 4);
		// This call comes while PickUpSound is still unset, and it must not throw.
		Audio.PlayPickUpEffect(1f);
		Audio.PickUpSound = Add<AudioSource>("PickUp");
		Audio.ReceiveSound = Add<AudioSource>("Receive");
		Audio.PlayPickUpEffect(1f);
		Audio.PlayReceiveEffect(0.5f);
		Assert.True(Audio.PickUpSound.isPlaying);
		Assert.Equal(0.4f, Audio.ReceiveSound.volume, 4);
		Audio.StopEffect(Door);
		Assert.False(Door.isPlaying);
		AudioSource Untracked = Add<AudioSource>("Untracked");
		Untracked.Play();
		// A source that is neither a level effect nor played through the manager stays playing.
		Audio.StopEffect(Untracked);
		Assert.True(Untracked.isPlaying);
	}

	[Fact]
	public void VoicePlaysAtOnceOrAfterItsDelayAndCallback()
	{
		Start(0.8f);
		AudioClip Line = new AudioClip { samples = 10000, frequency = 1000 };
		bool PlayingAtCallback = true;
		int Calls = 0;
		// The callback reads the first AudioSource on the manager's object, which is expected to
		// be idle at that moment.
		AudioSource Voice = Audio.PlayVoice(Line, 0.5f, () => { Calls++; PlayingAtCallback = Audio.gameObject.GetComponent<AudioSource>().isPlaying; });
		// Nothing happens at 0.25 s. By 0.5 s the callback has run once and the line plays at
		// VoiceVolume 0.7.
		Engine.RunFrame(0.25f);
		Assert.Equal(0, Calls);
		Assert.False(Voice.isPlaying);
		Engine.RunFrame(0.25f);
		Assert.Equal(1, Calls);
		Assert.False(PlayingAtCallback);
		Assert.True(Voice.isPlaying);
		Assert.Same(Line, Voice.clip);
		Assert.Equal(0.7f, Voice.volume);
		Voice.Stop();
		// With no delay the voice plays at once, on the same source as before.
		Assert.Same(Voice, Audio.PlayVoice(new AudioClip()));
		Assert.True(Voice.isPlaying);
	}
}
