using UnityEngine;

/// <summary>
/// Fades the alpha of the GUITexture, GUIText, TextMesh or renderer material on its object, after
/// an optional delay, and dispatches COMPLETE_FADE_IN or COMPLETE_FADE_OUT when the fade ends (a
/// zero duration ends on the next frame).
/// </summary>
public class SCFade : EventDispatcher
{
	public const string COMPLETE_FADE_IN = "completeFadeIn";
	public const string COMPLETE_FADE_OUT = "completeFadeOut";

	/// <summary>
	/// Unity draws a GUITexture at full strength with an alpha of 0.5.
	/// </summary>
	private static readonly float GUI_TEXTURE_ALPHA = 0.5f;

	private bool mFading;
	private bool mFadeIn;
	private float mDelay;
	private float mDuration;
	private float mTime;
	private float mFrom;

	public void Init()
	{
		mFading = false;
	}

	public void StartFadeIn(float duration)
	{
		StartDelayFadeIn(duration, 0);
	}

	public void StartFadeOut(float duration)
	{
		StartDelayFadeOut(duration, 0);
	}

	public void StartDelayFadeIn(float duration, float delay)
	{
		StartFade(true, duration, delay);
	}

	public void StartDelayFadeOut(float duration, float delay)
	{
		StartFade(false, duration, delay);
	}

	public bool isVisible()
	{
		return GetAlpha() > 0;
	}

	private void StartFade(bool fadeIn, float duration, float delay)
	{
		mFadeIn = fadeIn;
		mDuration = duration;
		mDelay = delay;
		mTime = 0;
		mFrom = GetAlpha();
		mFading = true;
	}

	private void Update()
	{
		if (!mFading)
		{
			return;
		}
		if (mDelay > 0)
		{
			mDelay -= Time.deltaTime;
			return;
		}
		mTime += Time.deltaTime;
		float to = mFadeIn ? 1 : 0;
		if (mTime < mDuration)
		{
			SetAlpha(Mathf.Lerp(mFrom, to, mTime / mDuration));
			return;
		}
		SetAlpha(to);
		mFading = false;
		dispatch(mFadeIn ? COMPLETE_FADE_IN : COMPLETE_FADE_OUT);
	}

	/// <summary>
	/// The alpha from 0 to 1 of the first fadable part of the object.
	/// </summary>
	private float GetAlpha()
	{
		if (guiTexture != null) return guiTexture.color.a / GUI_TEXTURE_ALPHA;
		if (guiText != null) return guiText.color.a;
		TextMesh textMesh = GetComponent<TextMesh>();
		if (textMesh != null) return textMesh.color.a;
		if (renderer != null) return renderer.material.color.a;
		return 0;
	}

	private void SetAlpha(float alpha)
	{
		if (guiTexture != null)
		{
			Color c = guiTexture.color;
			guiTexture.color = new Color(c.r, c.g, c.b, alpha * GUI_TEXTURE_ALPHA);
		}
		if (guiText != null)
		{
			Color c = guiText.color;
			guiText.color = new Color(c.r, c.g, c.b, alpha);
		}
		TextMesh textMesh = GetComponent<TextMesh>();
		if (textMesh != null)
		{
			Color c = textMesh.color;
			textMesh.color = new Color(c.r, c.g, c.b, alpha);
		}
		if (renderer != null)
		{
			Color c = renderer.material.color;
			renderer.material.color = new Color(c.r, c.g, c.b, alpha);
		}
	}
}
