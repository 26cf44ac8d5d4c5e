using UnityEngine;

/// <summary>
/// A character in the scene; TruePosition is where the game counts it as standing.
/// </summary>
public class Character : MonoBehaviour
{
	public Vector3 TruePosition;

	public void SetTruePosition(Vector3 P)
	{
		TruePosition = P;
	}
}
