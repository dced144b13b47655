// Stand-in for the UI toolkit's event camera (NGUI's UICamera): on the frame the pointer is
// released, it sends OnClick to the object whose collider is under the pointer.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	void Update()
	{
		if (!Input.GetMouseButtonUp(0)) return;
		RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
			hit.collider.gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}
}
