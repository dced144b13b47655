/*
 * Holds three separate scaling records, one each for text, image and background, each a height
 * plus x and y offsets, all created empty.
 */
using UnityEngine;

public class ItemData {
	private ItemDataScaleGUI mTxt;
	private ItemDataScaleGUI mImage;
	private ItemDataScaleGUI mBg;

	public class ItemDataScaleGUI {
		public float height;
		public float xOffset;
		public float yOffset;
	}

	public ItemDataScaleGUI Txt { get {return mTxt;} }
	public ItemDataScaleGUI Image { get {return mImage;} }
	public ItemDataScaleGUI Bg { get {return mBg;} }

	public ItemData () {
		mTxt 	= new ItemDataScaleGUI();
		mImage 	= new ItemDataScaleGUI();
		mBg 	= new ItemDataScaleGUI();
	}
}
