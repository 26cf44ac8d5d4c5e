/*
 * Builds an E1 green room scene from the game's managers, characters, props and music tracks, then
 * starts it and prints where everything ends up. Each AddComponent call runs Awake and then
 * OnEnable at once, so every singleton manager is live as soon as Add returns, and its arrays are
 * filled straight after. The gaffer door flag is set before the setup messages are sent. One frame
 * runs first, then the setup and file cabinet messages, then 60 frames of 1/30 s, and only then
 * are positions, flags, rotations and playing music printed.
 */
using System;
using UnityEngine;

/// <summary>
/// Does the host's part for the E1 green room: builds the scene from the game's classes on the
/// UnityEngine stand-in, starts it as the game does and prints where everything stands.
/// </summary>
public static class Example
{
	private static Component Add(string Name, Type ComponentType)
	{
		return new GameObject(Name).AddComponent(ComponentType);
	}

	private static Transform Point(string Name, float X)
	{
		Transform T = new GameObject(Name).transform;
		T.position = new Vector3(X, 0, 0);
		return T;
	}

	private static Character AddCharacter(string Name, Type Script)
	{
		Character C = (Character)Add(Name, typeof(Character));
		C.gameObject.AddComponent(Script);
		return C;
	}

	/// <summary>
	/// A source on its own object, with a 4 second clip at 44100 Hz.
	/// </summary>
	private static AudioSource AddSource(GameObject Owner)
	{
		AudioSource S = (AudioSource)Owner.AddComponent(typeof(AudioSource));
		// At 1/30 s per frame, a playing source moves on round(44100 / 30) = 1470 samples.
		S.clip = new AudioClip { samples = 4 * 44100, frequency = 44100 };
		return S;
	}

	public static void Main()
	{
		((ProfileManager)Add("ProfileManager", typeof(ProfileManager))).MusicVolume = 0.8f;
		Add("SaveGameManager", typeof(SaveGameManager));
		((PointManager)Add("PointManager", typeof(PointManager))).Points = new Transform[]
		{
			Point("BleedingHeartSitPoint", 1), Point("BleedingHeartOffScreenPoint", -10),
			Point("IcemanSitPoint", 2), Point("IcemanOffScreenPoint", -20), Point("ConsuelaOffScreenPoint", -30)
		};
		// The hotspots get the characters' names because HotspotManager.GetHotspot matches on the
		// object name and returns the first match.
		Hotspot BleedingHeartHotspot = (Hotspot)Add("BleedingHeart", typeof(Hotspot));
		Hotspot ColdWarWarriorHotspot = (Hotspot)Add("ColdWarWarrior", typeof(Hotspot));
		((HotspotManager)Add("HotspotManager", typeof(HotspotManager))).Hotspots = new Hotspot[] { BleedingHeartHotspot, ColdWarWarriorHotspot };
		Character BleedingHeart = AddCharacter("BleedingHeart", typeof(E1_BleedingHeart));
		Character ColdWarWarrior = AddCharacter("ColdWarWarrior", typeof(E1_ColdWarWarrior));
		Character Consuela = AddCharacter("Consuela", typeof(E1_Consuela));
		Consuela.gameObject.transform.position = new Vector3(3, 0, 0);
		GameObject Door = Add("GafferDoor", typeof(E1_GafferDoor)).gameObject;
		GameObject Panel = Add("SpeakerPanel", typeof(E1_SpeakerPanel)).gameObject;
		GameObject Cabinet = new GameObject("FileCabinet");
		Cabinet.transform.position = new Vector3(5, 1, 0);
		Cabinet.AddComponent(typeof(E1_FileCabinet));

		AudioManager Audio = (AudioManager)Add("AudioManager", typeof(AudioManager));
		BackgroundTrack Background = (BackgroundTrack)Add("BackgroundTrack", typeof(BackgroundTrack));
		Background.Source = AddSource(Background.gameObject);
		// The loop runs from 1 s (44100) to 3 s (3 * 44100), inside the 4 second clip. The audio
		// tests expect a background that reaches EndPoint to go back to LoopPoint.
		Background.LoopPoint = 44100;
		Background.EndPoint = 3 * 44100;
		CharacterTrack Theme = (CharacterTrack)Add("BleedingHeartTheme", typeof(CharacterTrack));
		Theme.Char = PublicConstants.Character.BleedingHeart;
		Theme.Source = AddSource(Theme.gameObject);
		Theme.LoopPoint = 44100;
		Theme.EndPoint = 3 * 44100;
		Audio.BackgroundTracks = new BackgroundTrack[] { Background };
		Audio.CharacterTracks = new CharacterTrack[] { Theme };

		SaveGameData Data = SaveGameManager.GetInstance().GetCurrentData();
		// The gaffer door test expects this flag, set before setup, to turn the door to y 250.
		Data.SetFlag(PublicConstants.EpisodeFlag.E1_GafferDoorOpen, true);
		// In the audio tests the background is already playing after the first frame.
		Engine.RunFrame(1f / 30f);
		Messenger<bool>.Broadcast(MessengerMessageType.InitialSceneSetupBegin, true);
		Messenger<bool>.Broadcast(MessengerMessageType.InitialSceneSetupEnd, true);
		Messenger<bool>.Broadcast(MessengerMessageType.OpenFileCabinet, true);
		// 60 frames of 1/30 s make 2 s, which is past the 1.8375 s at which the cabinet test first
		// sees the cabinet move.
		for (int index = 0; index < 60; ++index)
		{
			Engine.RunFrame(1f / 30f);
		}

		Console.WriteLine("BleedingHeart at " + BleedingHeart.gameObject.transform.position + ", hotspot enabled: " + BleedingHeartHotspot.enabled);
		Console.WriteLine("ColdWarWarrior at " + ColdWarWarrior.gameObject.transform.position + ", hotspot enabled: " + ColdWarWarriorHotspot.enabled);
		Console.WriteLine("Consuela at " + Consuela.gameObject.transform.position);
		// With no save loaded, the green room test's first row expects BleedingHeart at -10,
		// ColdWarWarrior at 2 and this flag true.
		Console.WriteLine("E1_BleedingHeartInGreenRoom: " + Data.GetFlag(PublicConstants.EpisodeFlag.E1_BleedingHeartInGreenRoom));
		Console.WriteLine("Gaffer door rotation: " + Door.transform.rotation.eulerAngles);
		Console.WriteLine("Speaker panel rotation: " + Panel.transform.rotation.eulerAngles);
		Console.WriteLine("File cabinet at " + Cabinet.transform.position);
		// Only sources still playing are printed, and the frame loop stops a source once
		// timeSamples reaches its clip's samples.
		foreach (AudioSource S in new AudioSource[] { Background.Source, Theme.Source })
		{
			if (S.isPlaying)
			{
				Console.WriteLine("Music: " + S.gameObject.name + " playing at " + S.volume);
			}
		}
	}
}
