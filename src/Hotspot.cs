using UnityEngine;

/// <summary>
/// Something the player can interact with while it is enabled.
/// </summary>
public class Hotspot : MonoBehaviour
{
	public void EnableHotspot()
	{
		enabled = true;
	}

	public void DisableHotspot()
	{
		enabled = false;
	}
}
