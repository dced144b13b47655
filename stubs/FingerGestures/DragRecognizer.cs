// Stand-in for FingerGestures (DragGesture, GestureRecognitionState, DragRecognizer): a one-finger
// drag read from the pointer, sent as "OnDrag" to the scripts of the level.
using UnityEngine;

public enum GestureRecognitionState
{
	Ready,
	Started,
	InProgress,
	Failed,
	Ended
}

public class DragGesture
{
	/// <summary>The pointer, in screen pixels.</summary>
	public Vector2 Position;
	public GestureRecognitionState State = GestureRecognitionState.Ready;
}

/// <summary>
/// The press arms a drag, which starts (Started) once the pointer has moved past a small tolerance from
/// the press, so a plain tap is no drag; each frame the held pointer moves goes on with it (InProgress),
/// the release ends it (Ended). Each step is sent to every active object of the level, as the
/// scene's recognizer sends it to the menu that listens.
/// </summary>
public class DragRecognizer : MonoBehaviour
{
	/// <summary>Pixels the pointer moves from the press before a drag starts.</summary>
	public float MoveTolerance = 5f;

	private DragGesture gesture;
	private Vector2 press, last;

	void Update()
	{
		Vector2 position = Input.mousePosition;
		if (Input.GetMouseButtonDown(0))
		{
			press = position;
		}
		else if (gesture == null)
		{
			if (!Input.GetMouseButton(0) || Vector3.Distance(press, position) <= MoveTolerance) return;
			gesture = new DragGesture();
			Raise(GestureRecognitionState.Started, position);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			Raise(GestureRecognitionState.Ended, position);
			gesture = null;
		}
		else if (Input.GetMouseButton(0) && (position.x != last.x || position.y != last.y))
		{
			Raise(GestureRecognitionState.InProgress, position);
		}
	}

	private void Raise(GestureRecognitionState state, Vector2 position)
	{
		gesture.State = state;
		gesture.Position = position;
		last = position;
		foreach (GameObject go in Host.objects.ToArray())
			if (go.activeInHierarchy) go.SendMessage("OnDrag", gesture, SendMessageOptions.DontRequireReceiver);
	}
}
