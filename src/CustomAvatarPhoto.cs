/*
 * Shows a user-supplied avatar picture on this object's sprite, or deactivates the object when the
 * feature is off or the picture file is absent.
 */
using UnityEngine;
using System.IO;

public class CustomAvatarPhoto : MonoBehaviour {

	void Awake() {
		if (SCTaleManager.Instance.CustomAvatarPhoto)
		{
			string filePathByLang = SCTaleManager.Instance.GetFilePath("customAvatar.png");
			
			if (File.Exists(filePathByLang))
			{	
				byte[] fileData = File.ReadAllBytes(filePathByLang);

				// LoadImage replaces the 1x1 placeholder size with the decoded image's own
				// dimensions.
				Texture2D tex = new Texture2D(1, 1);
				tex.LoadImage(fileData);
				this.gameObject.GetComponent<Uni2DSprite>().renderer.material.mainTexture = tex;
				this.gameObject.transform.localScale = SCTaleManager.Instance.CustomAvatarPhotoScale;
			}
			else
			{		
				gameObject.SetActive(false);	
			}
		}
		else
		{		
			gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
