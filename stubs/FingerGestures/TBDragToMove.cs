// Stand-in for FingerGestures' toolbox (TBDragToMove): while enabled, the object follows a drag that
// starts on its collider, keeping its depth and its offset to the pointer.
using UnityEngine;

public class TBDragToMove : MonoBehaviour
{
	private bool dragging;
	private Vector3 offset;

	void Update()
	{
		Camera cam = Camera.main;
		if (cam == null || collider == null) return;
		Vector3 pointer = cam.ScreenToWorldPoint(Input.mousePosition);
		if (Input.GetMouseButtonDown(0))
		{
			// The nearest collider under the pointer takes the drag, as a ray cast picks it.
			RaycastHit hit;
			dragging = Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider == collider;
			offset = transform.position - pointer;
			return;
		}
		if (!dragging) return;
		// The release ends the drag where the last move left the object, as the gesture's end does.
		if (Input.GetMouseButton(0))
			transform.position = new Vector3(pointer.x + offset.x, pointer.y + offset.y, transform.position.z);
		if (!Input.GetMouseButton(0)) dragging = false;
	}

	void OnDisable()
	{
		dragging = false;
	}
}
