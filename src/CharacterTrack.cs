/*
 * The same looping settings as a background track, plus the character the track belongs to.
 */
using System;
using UnityEngine;

public class CharacterTrack : MonoBehaviour
{
	public PublicConstants.Character Char;
	public AudioSource Source;
	public int LoopPoint;
	public int EndPoint;
}
