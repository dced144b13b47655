/*
 * Forwards UI pointer-down and click events to the MainScript object, passing this GameObject so
 * the receiver knows which element was hit; with DontRequireReceiver, a missing handler raises no
 * error.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InterfaceHandler : MonoBehaviour, IPointerDownHandler, IPointerClickHandler {

    private GameObject mainGameobject;

    void Start () {
        mainGameobject = GameObject.Find("MainScript");
    }

    public void OnPointerDown (PointerEventData eventData) {
        mainGameobject.SendMessage("OnPointerDown", gameObject, SendMessageOptions.DontRequireReceiver);
    }

    public void OnPointerClick (PointerEventData eventData) {
        mainGameobject.SendMessage("OnPointerClick", gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
