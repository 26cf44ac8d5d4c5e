/*
 * Slides this object 0.4 units along x between its starting and open positions when
 * OpenFileCabinet or CloseFileCabinet is broadcast. Each message resets a timer that Update
 * advances. Nothing moves for Delay seconds; then the slide plays out, and Finish snaps the object
 * to its end position and goes idle.
 */
using UnityEngine;

public class E1_FileCabinet : MonoBehaviour
{
	protected enum ModeType
	{
		None,
		Open,
		Close
	}
	protected const float Length = 0.25f;
	protected const float Delay = 1.65f;

	/// <summary>
	/// Captured in Awake, so the object must start in its closed place; the open position is 0.4
	/// units further along world x.
	/// </summary>
	private Vector3 ClosedPosition;
	private Vector3 OpenPosition;

	protected ModeType Mode;

	protected float fTime;

	private void Awake()
	{
		ClosedPosition = gameObject.transform.position;
		OpenPosition = gameObject.transform.position + new Vector3(0.4f, 0, 0);
	}

	private void OnEnable()
	{
		Messenger<bool>.AddListener(MessengerMessageType.OpenFileCabinet, Open);
		Messenger<bool>.AddListener(MessengerMessageType.CloseFileCabinet, Close);
	}

	private void OnDisable()
	{
		Messenger<bool>.RemoveListener(MessengerMessageType.OpenFileCabinet, Open);
		Messenger<bool>.RemoveListener(MessengerMessageType.CloseFileCabinet, Close);
	}

	private void Open(bool b)
	{
		Mode = ModeType.Open;
		fTime = 0;
	}

	/// <summary>
	/// Open's twin: slides back shut after the same wait, and takes over an open still running.
	/// </summary>
	private void Close(bool b)
	{
		Mode = ModeType.Close;
		fTime = 0;
	}

	private void Update()
	{
		if (Mode != ModeType.None)
		{
			fTime += Time.deltaTime;
			// MotionTime stays 0 for the first 1.65 s; after 1.9 s in total it passes Length and
			// the move ends.
			float MotionTime = Mathf.Max(0, fTime - Delay);
			if (MotionTime > Length)
			{
				MotionTime = Length;
				Finish();
			}
			else
			{
				// The slide takes only the second half of Length, e.g. MotionTime 0.1875 gives
				// Tween 0.5.
				float Tween = Mathf.Max(0, MotionTime - Length / 2) / (Length / 2);
				UpdatePosition(Tween);
			}
		}
	}

	private void UpdatePosition(float Tween)
	{
		if (Mode == ModeType.Open)
		{
			gameObject.transform.position = Vector3.Lerp(ClosedPosition, OpenPosition, Tween);
		}
		if (Mode == ModeType.Close)
		{
			// The lerp starts from OpenPosition whatever the current position is, so a close
			// always runs from fully open.
			gameObject.transform.position = Vector3.Lerp(OpenPosition, ClosedPosition, Tween);
		}
	}

	private void Finish()
	{
		if (Mode == ModeType.Open)
		{
			gameObject.transform.position = OpenPosition;
		}
		if (Mode == ModeType.Close)
		{
			gameObject.transform.position = ClosedPosition;
		}
		Mode = ModeType.None;
	}
}
