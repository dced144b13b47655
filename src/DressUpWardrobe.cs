using UnityEngine;

/// <summary>
/// The dress-up game's wardrobe, on the object "DressUpWardrobe": it wears one cloth per layer on
/// the avatar and closes the pop-up that is open. ClothSelected, RemoveCloth, ResetAvatar and
/// CloseActiveWindow send it their messages.
/// </summary>
public class DressUpWardrobe : MonoBehaviour {
    public GameObject[] popUps;
    public int layerCount = 4;

    private int clothLayer;
    private GameObject clothPivotPoint;
    private GameObject[] clothesWorn;

    void Awake () {
        clothesWorn = new GameObject[layerCount];
    }

    void SetClothLayer (int layer) {
        clothLayer = layer;
    }

    void SetClothPivotPoint (GameObject pivotPoint) {
        clothPivotPoint = pivotPoint;
    }

    /// <summary>
    /// A copy of the cloth replaces the one worn on its layer, hanging from the pivot point; higher
    /// layers lie in front of lower ones.
    /// </summary>
    void WearNewCloth (GameObject cloth) {
        RemoveClothAtLayer(clothLayer);
        Vector3 position = clothPivotPoint.transform.position - new Vector3(0, 0, 0.01f * (clothLayer + 1));
        GameObject worn = (GameObject)Instantiate(cloth, position, Quaternion.identity);
        worn.transform.parent = clothPivotPoint.transform;
        clothesWorn[clothLayer] = worn;
    }

    void RemoveClothAtLayer (int layer) {
        if (clothesWorn[layer] != null) {
            Destroy(clothesWorn[layer]);
            clothesWorn[layer] = null;
        }
    }

    void ResetAvatar () {
        for (int i = 0; i < clothesWorn.Length; i++) {
            RemoveClothAtLayer(i);
        }
    }

    void CloseCurrentActivePopUp () {
        foreach (GameObject popUp in popUps) {
            popUp.SetActive(false);
        }
    }
}
