/*
 * Holds named points and returns the first one whose object name matches, or null. Points must be
 * set before FindPoint, and GetInstance is null until an instance wakes.
 */
using UnityEngine;

/// <summary>
/// Singleton that finds the scene's named points.
/// </summary>
public class PointManager : MonoBehaviour
{
	private static PointManager Instance = null;

	public Transform[] Points;

	public static PointManager GetInstance()
	{
		return Instance;
	}

	private void Awake()
	{
		Instance = this;
	}

	public Transform FindPoint(string Name)
	{
		for (int index = 0; index < Points.Length; ++index)
		{
			if (Points[index].gameObject.name == Name)
			{
				return Points[index];
			}
		}
		return null;
	}
}
