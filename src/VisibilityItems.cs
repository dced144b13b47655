/*
 * Shows or hides GameObjects either at once, by toggling the renderer and collider of direct
 * children, or with a fade through each object's SCFade component. Fading in enables renderer and
 * collider before the fade starts; fading out starts the fade and disables them only when SCFade
 * dispatches completeFadeOut, handled by CompleteFadeOutItem. doShowAll walks the whole hierarchy
 * below the given parent.
 */
using UnityEngine;

public static class VisibilityItems
{

	public static void ShowItems(GameObject parent) 
	{
		doSimpleShowItems( parent );
	}

	public static void HideItems(GameObject parent) 
	{
		doSimpleShowItems( parent, false );
	}

	/// <summary>
	/// Reaches direct children only; a child without a renderer is passed over.
	/// </summary>
	private static void doSimpleShowItems( GameObject parent, bool isShow = true )
	{
		foreach (Transform child in parent.GetComponent<Transform>())
		{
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

	/// <summary>
	/// With isShowParent false only the descendants fade, leaving the root as it is.
	/// </summary>
	public static void ShowAllFade(GameObject parent, bool isShowParent = true, 
		float duration = 0.5f, float delay = 0 ) 
	{
		doShowAll( parent, true, isShowParent, duration, delay );
	}
	
	public static void HideAllFade(GameObject parent, bool isHideParent = true, 
		float duration = 0.5f, float delay = 0 ) 
	{
		doShowAll( parent, false, isHideParent, duration, delay );
	}

	/// <summary>
	/// Recursion passes alsoParent false and fades each child right after its own subtree, so every
	/// descendant below the root gets exactly one doShowFade call.
	/// </summary>
	private static void doShowAll( 
		GameObject parent, bool isShow, 
		bool alsoParent, 
		float duration = 0.5f, float delay = 0)
	{
		if ( alsoParent )
		{
			doShowFade( parent, isShow, duration, delay );
		}

		foreach (Transform child in parent.GetComponent<Transform>())
		{
			doShowAll( child.gameObject, isShow, false, duration, delay );
			doShowFade( child.gameObject, isShow, duration, delay );	
		}
	}

	/// <summary>
	/// Fades each given object on its own, without touching its children.
	/// </summary>
	public static void ShowItemsFade(GameObject[] items, 
		float duration = 0.5f, float delay = 0) 
	{
		doShowItemsFade( items, true, duration, delay);
	}
	
	public static void HideItemsFade(GameObject[] items, 
		float duration = 0.5f, float delay = 0) 
	{
		doShowItemsFade( items, false, duration, delay );
	}

	private static void doShowItemsFade(GameObject[] items, bool isShow, 
		float duration = 0.5f, float delay = 0) 
	{
		foreach( GameObject item in items )
		{
			doShowFade( item.gameObject, isShow, duration, delay );
		}
	}

	/* Show and Hide with fade */

	public static void ShowFade(GameObject item, 
		float duration = 0.5f, float delay = 0) 
	{
		doShowFade( item, true, duration, delay );
	}
	
	public static void HideFade(GameObject item, 
		float duration = 0.5f, float delay = 0) 
	{
		doShowFade( item, false, duration, delay );
	}

	private static void doShowFade( 
		GameObject item, bool isShow, 
		float duration, float delay )
	{
        // Every item reaching here needs an SCFade component; GetComponent returns null otherwise
        // and the Init call below throws.
        SCFade scFade = item.GetComponent<SCFade>();

        if ( isShow )
        {
            if ( item.collider != null )
            {
                item.collider.enabled = true;
            }
            if ( item.renderer != null )
            {
                item.renderer.enabled = true;
            }

            scFade.Init();

            // A delay of exactly zero picks the immediate fade; any other value, negative
            // included, takes the delayed variant.
            if ( delay == 0 )
            {
                scFade.StartFadeIn( duration );
            }
            else
            {
                scFade.StartDelayFadeIn( duration, delay );
            }
        }
        else
        {
            scFade.Init();

            if ( delay == 0 )
            {
                scFade.StartFadeOut( duration );
            }
            else
            {
                scFade.StartDelayFadeOut( duration, delay );
            }

            // Listeners
            scFade.addEventListener( "completeFadeOut", CompleteFadeOutItem );
        }
	}

	// Listener CompleteFadeOutItem events
	private static void CompleteFadeOutItem(CEvent e)
	{
		// The cast holds because this private listener is only ever registered on SCFade
		// instances, in doShowFade.
		SCFade scFade = (SCFade) e.dispatcher;

		if ( scFade.gameObject.collider != null )
		{
			scFade.gameObject.collider.enabled = false;
		}
		if ( scFade.gameObject.renderer != null )
		{
			scFade.gameObject.renderer.enabled = false;
		}
	}
}
