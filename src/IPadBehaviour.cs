/*
 * Starts the assigned DialogController when LaunchDialog is invoked by name.
 */
using UnityEngine;

public class IPadBehaviour : MonoBehaviour {

    public DialogController associatedDialog;

    void Start () {
    }

    void Update () {
    }

    void LaunchDialog () {
        associatedDialog.Play();
    }
}
