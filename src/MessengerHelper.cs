/*
 * Survives scene loads and calls Messenger.Cleanup whenever this component is disabled.
 */
using UnityEngine;

public sealed class MessengerHelper : MonoBehaviour {
	private void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	public void OnDisable() {
		Messenger.Cleanup();
	}
}
