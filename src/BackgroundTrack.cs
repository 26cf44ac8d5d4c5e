/*
 * Settings for one looping music track; LoopPoint and EndPoint are the sample positions
 * AudioManager loops between.
 */
using UnityEngine;

public class BackgroundTrack : MonoBehaviour
{
	public AudioSource Source;
	public int LoopPoint;
	public int EndPoint;
}
