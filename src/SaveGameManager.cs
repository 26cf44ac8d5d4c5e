using UnityEngine;

/// <summary>
/// Singleton that holds the current saved game's data.
/// </summary>
public class SaveGameManager : MonoBehaviour
{
	private static SaveGameManager Instance = null;

	protected SaveGameData CurrentData;

	public static SaveGameManager GetInstance()
	{
		return Instance;
	}

	private void Awake()
	{
		Instance = this;
		CurrentData = new SaveGameData();
	}

	public SaveGameData GetCurrentData()
	{
		return CurrentData;
	}
}
