/*
 * Places this character at scene setup from the E1_BleedingHeartInGreenRoom flag and whether a
 * saved game is loading, then writes the flag back when setup ends. LoadSavedGameData sets
 * LoadingSaveGame and PreSavedGameData clears it, so the load message must arrive before
 * InitialSceneSetupBegin to count. On a normal entry the flag is read and flipped: false puts the
 * character off screen with its hotspot disabled and stores true. On a load the stored flag
 * already describes the saved visit, so the same placement is rebuilt and the flag is written back
 * unchanged.
 */
using UnityEngine;

public class E1_BleedingHeart : MonoBehaviour
{
	/// <summary>
	/// Carries the placement decision from SetupScene to SetupSceneEnd; true stores the flag as
	/// true.
	/// </summary>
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
		if (!SGD.GetFlag(PublicConstants.EpisodeFlag.E1_BleedingHeartInGreenRoom))
		{
			Hotspot H = HotspotManager.GetInstance().GetHotspot("BleedingHeart");
			if (!LoadingSaveGame)
			{
				H.DisableHotspot();
				Transform T = PointManager.GetInstance().FindPoint("BleedingHeartOffScreenPoint");
				gameObject.transform.position = T.position;
				gameObject.GetComponent<Character>().SetTruePosition(T.position);
				ToggleFlag = true;
			}
			else
			{
				H.EnableHotspot();
				ToggleFlag = false;
				Transform T = PointManager.GetInstance().FindPoint("BleedingHeartSitPoint");
				gameObject.transform.position = T.position;
				gameObject.GetComponent<Character>().SetTruePosition(T.position);
			}
		}
		else if (LoadingSaveGame)
		{
			Hotspot H = HotspotManager.GetInstance().GetHotspot("BleedingHeart");
			H.DisableHotspot();
			Transform T = PointManager.GetInstance().FindPoint("BleedingHeartOffScreenPoint");
			gameObject.transform.position = T.position;
			gameObject.GetComponent<Character>().SetTruePosition(T.position);
			ToggleFlag = true;
		}
		else
		{
			// ToggleFlag is not set here, so SetupSceneEnd writes whatever it holds, which is
			// false on a fresh component.
			Transform T = PointManager.GetInstance().FindPoint("BleedingHeartSitPoint");
			gameObject.transform.position = T.position;
			gameObject.GetComponent<Character>().SetTruePosition(T.position);
		}
	}

	private void SetupSceneEnd(bool b)
	{
		if (ToggleFlag)
		{
			SaveGameData SGD = SaveGameManager.GetInstance().GetCurrentData();
			SGD.SetFlag(PublicConstants.EpisodeFlag.E1_BleedingHeartInGreenRoom, true);
		}
		else
		{
			SaveGameData SGD = SaveGameManager.GetInstance().GetCurrentData();
			SGD.SetFlag(PublicConstants.EpisodeFlag.E1_BleedingHeartInGreenRoom, false);
		}
	}
}
