// Stand-in for Unity's UI events (UnityEngine.EventSystems): the object under the pointer, found by
// a ray cast from the main camera, gets OnPointerDown on the press and OnPointerClick when the
// release is on the same object.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public class EventSystem : MonoBehaviour
	{
		private GameObject pressed;

		void Update()
		{
			if (Input.GetMouseButtonDown(0))
			{
				pressed = ObjectUnderPointer();
				if (pressed == null) return;
				foreach (IPointerDownHandler handler in Handlers<IPointerDownHandler>(pressed))
					handler.OnPointerDown(new PointerEventData());
			}
			else if (Input.GetMouseButtonUp(0))
			{
				GameObject released = ObjectUnderPointer();
				if (released != null && released == pressed)
					foreach (IPointerClickHandler handler in Handlers<IPointerClickHandler>(released))
						handler.OnPointerClick(new PointerEventData());
				pressed = null;
			}
		}

		private static GameObject ObjectUnderPointer()
		{
			Camera cam = Camera.main;
			RaycastHit hit;
			if (cam == null || !Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)) return null;
			return hit.collider.gameObject;
		}

		/// <summary>The enabled scripts of the object that take the event.</summary>
		private static List<T> Handlers<T>(GameObject go)
		{
			List<T> list = new List<T>();
			foreach (Behaviour b in go.GetComponents<Behaviour>())
				if (b is T && b.enabled && go.activeInHierarchy) list.Add((T)(object)b);
			return list;
		}
	}
}
