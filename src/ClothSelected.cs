/*
 * When OnClick runs, sends this item's layer, then its pivot point, then its cloth object to
 * DressUpWardrobe, so the layer and pivot are already set when WearNewCloth arrives.
 */
using UnityEngine;

public class ClothSelected : MonoBehaviour {
    public GameObject selectedCloth;
    public GameObject clothPivotPoint;
    public int clothLayer;

    void OnClick () {
        GameObject.Find("DressUpWardrobe").SendMessage("SetClothLayer", clothLayer);
        GameObject.Find("DressUpWardrobe").SendMessage("SetClothPivotPoint", clothPivotPoint);
        GameObject.Find("DressUpWardrobe").SendMessage("WearNewCloth", selectedCloth);
    }
}
