/*
 * Tests the E1 scene scripts as the game starts them. The constructor builds the save, point and
 * hotspot managers; each test adds a script, sets saved-game flags, sends the two setup messages
 * through SetupScene, then checks positions, rotations, hotspots and flags. Scene's Dispose
 * unloads the scene after each test, calling OnDisable on every enabled behaviour.
 */
using UnityEngine;
using Xunit;

public class SceneScriptTests : Scene
{
	private SaveGameData Data;
	private Hotspot BleedingHeartHotspot;
	private Hotspot ColdWarWarriorHotspot;

	private static Transform Point(string Name, float X)
	{
		Transform T = new GameObject(Name).transform;
		T.position = new Vector3(X, 0, 0);
		return T;
	}

	/// <summary>
	/// The managers with the points and hotspots the E1 scripts look up; the hotspots start disabled.
	/// </summary>
	public SceneScriptTests()
	{
		// Data is the manager's own object, so flags set on it later are the ones GetCurrentData
		// returns.
		Data = Add<SaveGameManager>("SaveGameManager").GetCurrentData();
		Add<PointManager>("PointManager").Points = new Transform[]
		{
			Point("BleedingHeartSitPoint", 1), Point("BleedingHeartOffScreenPoint", -10),
			Point("IcemanSitPoint", 2), Point("IcemanOffScreenPoint", -20), Point("ConsuelaOffScreenPoint", -30)
		};
		BleedingHeartHotspot = Add<Hotspot>("BleedingHeart");
		ColdWarWarriorHotspot = Add<Hotspot>("ColdWarWarrior");
		// The hotspots are disabled first so that a test can see which one a setup enables.
		BleedingHeartHotspot.DisableHotspot();
		ColdWarWarriorHotspot.DisableHotspot();
		Add<HotspotManager>("HotspotManager").Hotspots = new Hotspot[] { BleedingHeartHotspot, ColdWarWarriorHotspot };
	}

	private static void SetupScene()
	{
		Messenger<bool>.Broadcast(MessengerMessageType.InitialSceneSetupBegin, true);
		Messenger<bool>.Broadcast(MessengerMessageType.InitialSceneSetupEnd, true);
	}

	private static Character AddCharacter<T>(string Name) where T : Component
	{
		Character C = Add<Character>(Name);
		C.gameObject.AddComponent(typeof(T));
		return C;
	}

	/// <summary>
	/// Checks the transform position and TruePosition alike.
	/// </summary>
	private static void AssertStandsAt(float X, Character C)
	{
		AssertAt(new Vector3(X, 0, 0), C.gameObject.transform.position);
		AssertAt(new Vector3(X, 0, 0), C.TruePosition);
	}

	/// <summary>
	/// BleedingHeartSeated holds exactly when InGreenRoom and Loading differ: a load keeps the flag
	/// and a fresh setup inverts it. In every row the flag ends clear exactly when BleedingHeart
	/// sits at 1 and ColdWarWarrior is off at -20. A hotspot is enabled only after a load, for
	/// whichever of the two is seated.
	/// </summary>
	[Theory]
	[InlineData(false, false, false)]
	[InlineData(false, true, true)]
	[InlineData(true, false, true)]
	[InlineData(true, true, false)]
	public void GreenRoomSwapsBleedingHeartAndColdWarWarrior(bool InGreenRoom, bool Loading, bool BleedingHeartSeated)
	{
		Character BleedingHeart = AddCharacter<E1_BleedingHeart>("BleedingHeart");
		Character ColdWarWarrior = AddCharacter<E1_ColdWarWarrior>("ColdWarWarrior");
		Data.SetFlag(PublicConstants.EpisodeFlag.E1_BleedingHeartInGreenRoom, InGreenRoom);
		if (Loading)
		{
			Messenger<SaveGameData>.Broadcast(MessengerMessageType.LoadSavedGameData, Data);
		}
		SetupScene();
		AssertStandsAt(BleedingHeartSeated ? 1 : -10, BleedingHeart);
		AssertStandsAt(BleedingHeartSeated ? -20 : 2, ColdWarWarrior);
		Assert.Equal(Loading && BleedingHeartSeated, BleedingHeartHotspot.enabled);
		Assert.Equal(Loading && !BleedingHeartSeated, ColdWarWarriorHotspot.enabled);
		Assert.Equal(!BleedingHeartSeated, Data.GetFlag(PublicConstants.EpisodeFlag.E1_BleedingHeartInGreenRoom));
	}

	[Fact]
	public void PreSavedGameDataMakesTheNextSetupAFreshEntry()
	{
		Character BleedingHeart = AddCharacter<E1_BleedingHeart>("BleedingHeart");
		Character ColdWarWarrior = AddCharacter<E1_ColdWarWarrior>("ColdWarWarrior");
		Messenger<SaveGameData>.Broadcast(MessengerMessageType.LoadSavedGameData, Data);
		// With the flag clear, a loaded setup would seat BleedingHeart at 1. The expected -10 and
		// 2 are a fresh setup's.
		Messenger<bool>.Broadcast(MessengerMessageType.PreSavedGameData, true);
		SetupScene();
		AssertStandsAt(-10, BleedingHeart);
		AssertStandsAt(2, ColdWarWarrior);
	}

	[Theory]
	[InlineData(false, 3)]
	[InlineData(true, -30)]
	public void ConsuelaLeavesWhileUnblockingTheToilet(bool Unblocking, float X)
	{
		Character Consuela = AddCharacter<E1_Consuela>("Consuela");
		Consuela.gameObject.transform.position = new Vector3(3, 0, 0);
		// Consuela stays at 3 unless this flag is set, in which case she goes to
		// ConsuelaOffScreenPoint at -30.
		Data.SetFlag(PublicConstants.EpisodeFlag.E1_ConsuelaIsUnblockingToilet, Unblocking);
		SetupScene();
		AssertAt(new Vector3(X, 0, 0), Consuela.gameObject.transform.position);
	}

	[Fact]
	public void FileCabinetSlidesOpenAndShutAfterTheWait()
	{
		GameObject Cabinet = new GameObject("FileCabinet");
		Cabinet.transform.position = new Vector3(5, 1, 0);
		Cabinet.AddComponent(typeof(E1_FileCabinet));
		Messenger<bool>.Broadcast(MessengerMessageType.OpenFileCabinet, true);
		// RunFrame resumes a due coroutine only once per frame, so each long frame ends at most
		// one wait or step. The cabinet is still at x 5 after 1.775 s, at 5.2 after 0.0625 s more,
		// and at 5.4 after another 0.1 s.
		Engine.RunFrame(1.65f + 0.125f);
		AssertAt(new Vector3(5, 1, 0), Cabinet.transform.position);
		Engine.RunFrame(0.0625f);
		AssertAt(new Vector3(5.2f, 1, 0), Cabinet.transform.position);
		Engine.RunFrame(0.1f);
		AssertAt(new Vector3(5.4f, 1, 0), Cabinet.transform.position);
		// Closing brings it from 5.4 back to 5: not yet after 1.65 s, done after 0.3 s more.
		Messenger<bool>.Broadcast(MessengerMessageType.CloseFileCabinet, true);
		Engine.RunFrame(1.65f);
		AssertAt(new Vector3(5.4f, 1, 0), Cabinet.transform.position);
		Engine.RunFrame(0.3f);
		AssertAt(new Vector3(5, 1, 0), Cabinet.transform.position);
		// When it is closed 1 s after opening, before any move was seen, it ends at 5.
		Messenger<bool>.Broadcast(MessengerMessageType.OpenFileCabinet, true);
		Engine.RunFrame(1f);
		Messenger<bool>.Broadcast(MessengerMessageType.CloseFileCabinet, true);
		Engine.RunFrame(2f);
		AssertAt(new Vector3(5, 1, 0), Cabinet.transform.position);
	}

	[Theory]
	[InlineData(false, 0)]
	[InlineData(true, 250)]
	public void GafferDoorFollowsItsFlag(bool Open, float Y)
	{
		Transform Door = Add<E1_GafferDoor>("GafferDoor").gameObject.transform;
		// Starting from y 90 shows that setup sets the angle outright: 0 when shut, 250 when open.
		Door.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
		Data.SetFlag(PublicConstants.EpisodeFlag.E1_GafferDoorOpen, Open);
		SetupScene();
		AssertAt(new Vector3(0, Y, 0), Door.rotation.eulerAngles);
	}

	[Theory]
	[InlineData(false, 10)]
	[InlineData(true, -86)]
	public void SpeakerPanelOpensWithItsFlag(bool Opened, float Z)
	{
		Transform Panel = Add<E1_SpeakerPanel>("SpeakerPanel").gameObject.transform;
		// Starting from z 10, the panel ends at z 10 with the flag clear and at -86 with it set.
		Panel.rotation = Quaternion.Euler(new Vector3(0, 0, 10));
		Data.SetFlag(PublicConstants.EpisodeFlag.E1_GreenRoomSpeakerOpened, Opened);
		SetupScene();
		AssertAt(new Vector3(0, 0, Z), Panel.rotation.eulerAngles);
	}

	[Fact]
	public void DisabledScriptNoLongerListens()
	{
		E1_GafferDoor Door = Add<E1_GafferDoor>("GafferDoor");
		// Setting enabled to false calls OnDisable. With the flag set the door would turn to y 250
		// at setup, but it stays at 0.
		Door.enabled = false;
		Data.SetFlag(PublicConstants.EpisodeFlag.E1_GafferDoorOpen, true);
		SetupScene();
		AssertAt(new Vector3(0, 0, 0), Door.gameObject.transform.rotation.eulerAngles);
	}
}
