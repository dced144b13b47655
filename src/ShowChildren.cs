/*
 * Hides and shows this object's direct children by toggling their renderers and colliders, and
 * optionally the object's own, without deactivating anything. Flip alternates Hide and Show with a
 * flag that starts as shown.
 */
using UnityEngine;

public class ShowChildren : MonoBehaviour {

	private bool mIsShow = true;

	public void Flip()
	{
		if ( mIsShow )
		{
			Hide();
		}
		else
		{
			Show();
		}
		// Show and Hide called directly leave this flag alone, so Flip acts on its own last state.
		mIsShow = !mIsShow;
	}

	public void Show()
	{
		showItems();
	}

	public void Hide()
	{
		showItems( false );
	}

	private void showParent( bool isShow = true )
	{
		if ( gameObject.renderer != null )
		{
			gameObject.renderer.enabled = isShow;
		}
		if ( gameObject.collider != null )
		{
			gameObject.collider.enabled = isShow;
		}
	}

	public void ShowParentAndChildren( bool isShowParent = true )
	{
		showParent( isShowParent );
		showItems();
	}

	/// <summary>
	/// The parent is set separately from the children, so HideParentAndChildren(true) hides only
	/// the children.
	/// </summary>
	public void HideParentAndChildren( bool isShowParent = false )
	{
		showParent( isShowParent );
		showItems( false );
	}

	private void showItems( bool isShow = true )
	{
		foreach (Transform child in gameObject.GetComponent<Transform>())
		{
			// Renderers and colliders are both optional, as on an empty grouping child.
			if ( child.gameObject.renderer != null )
			{
				child.gameObject.renderer.enabled = isShow;	
			}
			if ( child.gameObject.collider != null )
			{
				child.gameObject.collider.enabled = isShow;
			}
		}
	}
}
