/*
 * Destroys any object whose collider enters this trigger, logging each hit.
 */
using UnityEngine;

public class SCCollider : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		
		Debug.Log ("OnTrigger");
		Destroy(other.gameObject);
	}
}
