/*
 * At scene setup, moves this character to its off-screen point when E1_ConsuelaIsUnblockingToilet
 * is set; otherwise it stays where the scene placed it.
 */
using UnityEngine;

public class E1_Consuela : MonoBehaviour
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
		if (SGD.GetFlag(PublicConstants.EpisodeFlag.E1_ConsuelaIsUnblockingToilet))
		{
			Transform T = PointManager.GetInstance().FindPoint("ConsuelaOffScreenPoint");
			gameObject.transform.position = T.position;
			// SetTruePosition gets the same point as the transform.
			gameObject.GetComponent<Character>().SetTruePosition(T.position);
		}
	}
}
