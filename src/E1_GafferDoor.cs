/*
 * At scene setup, turns the door to 250 degrees about y when E1_GafferDoorOpen is set and back to
 * 0 otherwise, so the door always matches the flag.
 */
using UnityEngine;

public class E1_GafferDoor : MonoBehaviour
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
		if (SGD.GetFlag(PublicConstants.EpisodeFlag.E1_GafferDoorOpen))
		{
			gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 250, 0));
		}
		else
		{
			gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
		}
	}
}
