/*
 * When OnClick runs, sends CloseCurrentActivePopUp to the scene object named DressUpWardrobe.
 */
using UnityEngine;

public class CloseActiveWindow : MonoBehaviour {
    void OnClick () {
        Debug.Log ("Close active PopUp");
        GameObject.Find("DressUpWardrobe").SendMessage("CloseCurrentActivePopUp");
    }
}
