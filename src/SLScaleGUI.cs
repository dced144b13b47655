using UnityEngine;

/// <summary>
/// Sizes and places the GUITexture or GUIText on its object from measures in cm on the reference
/// tablet (14.78 cm high at 132 dpi), scaled to this screen's height as SCTaleSideMenuController
/// does. The offsets place the lower left corner from the object's point on the screen.
/// </summary>
public class SLScaleGUI : MonoBehaviour
{
	private static readonly float CM_PER_INCH = 2.54f;
	private static readonly float IPAD2_DPI = 132f;
	private static readonly float IPAD2_HEIGHT_IN_CM = 14.78f;

	public float heightInCmIpad2;
	public float xOffsetInCmIpad2;
	public float yOffsetInCmIpad2;

	public void makeScaleAndPosition()
	{
		float height = ToPixels(heightInCmIpad2);
		float x = ToPixels(xOffsetInCmIpad2);
		float y = ToPixels(yOffsetInCmIpad2);
		if (guiTexture != null)
		{
			// The width keeps the texture's proportions.
			Texture texture = guiTexture.texture;
			float width = texture != null && texture.height != 0 ? height * texture.width / texture.height : height;
			guiTexture.pixelInset = new Rect(x, y, width, height);
		}
		if (guiText != null)
		{
			guiText.fontSize = (int)height;
			guiText.pixelOffset = new Vector2(x, y);
		}
	}

	private static float ToPixels(float cmIpad2)
	{
		// Screen.dpi is 0 when the platform cannot report it: the reference tablet's DPI is used.
		if (Screen.dpi == 0)
		{
			return IPAD2_DPI * cmIpad2 / CM_PER_INCH;
		}
		float heightCmRelation = Screen.height / Screen.dpi * CM_PER_INCH / IPAD2_HEIGHT_IN_CM;
		return Screen.dpi * heightCmRelation * cmIpad2 / CM_PER_INCH;
	}
}
