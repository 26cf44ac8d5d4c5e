/*
 * Places this character at scene setup from the E1_BleedingHeartInGreenRoom flag and whether a
 * saved game is loading, then writes that flag when setup ends, in the opposite sense to its
 * reading: ToggleFlag true stores false. LoadSavedGameData sets LoadingSaveGame and
 * PreSavedGameData clears it. On a normal entry a true flag sends the character off screen with
 * its hotspot disabled and stores false. On a load the stored flag is kept and the saved placement
 * rebuilt: true seats the character and false sends it off screen.
 */
using UnityEngine;

public class E1_ColdWarWarrior : MonoBehaviour
{
	protected bool ToggleFlag;
	protected bool LoadingSaveGame;

	private void OnEnable()
	{
		Messenger<bool>.AddListener(MessengerMessageType.InitialSceneSetupBegin, SetupScene);
		Messenger<bool>.AddListener(MessengerMessageType.InitialSceneSetupEnd, SetupSceneEnd);
		Messenger<SaveGameData>.AddListener(MessengerMessageType.LoadSavedGameData, LoadSaveGame);
		Messenger<bool>.AddListener(MessengerMessageType.PreSavedGameData, PreSaveGame);
	}

	private void OnDisable()
	{
		Messenger<bool>.RemoveListener(MessengerMessageType.InitialSceneSetupBegin, SetupScene);
		Messenger<bool>.RemoveListener(MessengerMessageType.InitialSceneSetupEnd, SetupSceneEnd);
		Messenger<SaveGameData>.RemoveListener(MessengerMessageType.LoadSavedGameData, LoadSaveGame);
		Messenger<bool>.RemoveListener(MessengerMessageType.PreSavedGameData, PreSaveGame);
	}

	private void PreSaveGame(bool b)
	{
		LoadingSaveGame = false;
	}

	private void LoadSaveGame(SaveGameData SGD)
	{
		LoadingSaveGame = true;
	}

	private void SetupScene(bool b)
	{
		SaveGameData SGD = SaveGameManager.GetInstance().GetCurrentData();
		if (SGD.GetFlag(PublicConstants.EpisodeFlag.E1_BleedingHeartInGreenRoom))
		{
			Hotspot H = HotspotManager.GetInstance().GetHotspot("ColdWarWarrior");
			if (!LoadingSaveGame)
			{
				H.DisableHotspot();
				Transform T = PointManager.GetInstance().FindPoint("IcemanOffScreenPoint");
				gameObject.transform.position = T.position;
				gameObject.GetComponent<Character>().SetTruePosition(T.position);
				ToggleFlag = true;
			}
			else
			{
				H.EnableHotspot();
				ToggleFlag = false;
				Transform T = PointManager.GetInstance().FindPoint("IcemanSitPoint");
				gameObject.transform.position = T.position;
				gameObject.GetComponent<Character>().SetTruePosition(T.position);
			}
		}
		else if (LoadingSaveGame)
		{
			Hotspot H = HotspotManager.GetInstance().GetHotspot("ColdWarWarrior");
			H.DisableHotspot();
			Transform T = PointManager.GetInstance().FindPoint("IcemanOffScreenPoint");
			gameObject.transform.position = T.position;
			gameObject.GetComponent<Character>().SetTruePosition(T.position);
			ToggleFlag = true;
		}
		else
		{
			// ToggleFlag is left as it is here; false, its default, makes SetupSceneEnd store
			// true.
			Transform T = PointManager.GetInstance().FindPoint("IcemanSitPoint");
			gameObject.transform.position = T.position;
			gameObject.GetComponent<Character>().SetTruePosition(T.position);
		}
	}

	private void SetupSceneEnd(bool b)
	{
		if (ToggleFlag)
		{
			SaveGameData SGD = SaveGameManager.GetInstance().GetCurrentData();
			SGD.SetFlag(PublicConstants.EpisodeFlag.E1_BleedingHeartInGreenRoom, false);
		}
		else
		{
			SaveGameData SGD = SaveGameManager.GetInstance().GetCurrentData();
			SGD.SetFlag(PublicConstants.EpisodeFlag.E1_BleedingHeartInGreenRoom, true);
		}
	}
}
