/*
 * At scene setup, tilts the panel to -86 degrees about z when E1_GreenRoomSpeakerOpened is set;
 * otherwise its rotation is left as placed.
 */
using UnityEngine;

public class E1_SpeakerPanel : MonoBehaviour
{
	private void OnEnable()
	{
		Messenger<bool>.AddListener(MessengerMessageType.InitialSceneSetupBegin, SetupScene);
	}

	private void OnDisable()
	{
		Messenger<bool>.RemoveListener(MessengerMessageType.InitialSceneSetupBegin, SetupScene);
	}

	private void SetupScene(bool b)
	{
		SaveGameData SGD = SaveGameManager.GetInstance().GetCurrentData();
		if (SGD.GetFlag(PublicConstants.EpisodeFlag.E1_GreenRoomSpeakerOpened))
		{
			gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -86));
		}
	}
}
