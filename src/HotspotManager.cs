/*
 * Holds the scene's hotspots and returns the first one whose object name matches, or null.
 * GetInstance returns the instance that woke last, and null before any Awake.
 */
using UnityEngine;

/// <summary>
/// Singleton that finds the scene's hotspots by name.
/// </summary>
public class HotspotManager : MonoBehaviour
{
	private static HotspotManager Instance = null;

	public Hotspot[] Hotspots;

	public static HotspotManager GetInstance()
	{
		return Instance;
	}

	private void Awake()
	{
		Instance = this;
	}

	public Hotspot GetHotspot(string Name)
	{
		for (int index = 0; index < Hotspots.Length; ++index)
		{
			if (Hotspots[index].gameObject.name == Name)
			{
				return Hotspots[index];
			}
		}
		return null;
	}
}
