/*
 * Shared logic for picking one answer among several text or image items. InitAll applies the call
 * arguments, builds popup and question, has the subclass create items through InitTexts or
 * InitImages, shuffles them, runs CommonInit and lets the subclass place the answers. A tap
 * selects an item whose collider name equals its Id; CheckSuccess then dispatches SUCCESS and
 * hides after a delay, or on a wrong pick shows the correct-answer marker before hiding and
 * dispatching FAILURE, or without a marker hides and fails at once.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class SelectItemEngine : EngineCommon
{
	protected static readonly float Z_SIZE_COLLIDER = 2;
	
	[Header ("-- Own Properties --")]
    [SerializeField] 
    protected int idSuccess;
    [SerializeField] 
    protected bool isCenterItemsX = true;
    [SerializeField] 
    protected Vector3 positionItems = new Vector3(0, 0.3f, -2);
		
	[SerializeField] 
	protected float marginLeftItems = 0.5f;
	[SerializeField] 	
	protected float marginTopImageCorrectOnFailure = 0.5f;
	[SerializeField]
	protected float marginLeftImageCorrectOnFailure;
	[SerializeField]
	protected float delayHideSuccess = 0.8f;
	[SerializeField]
	protected float delayHideOnShowImageCorrect = 2f;
	[SerializeField]
	protected bool placeInRows;
		
	[Header ("-- Common Assets --")]
	[SerializeField] protected AudioClip soundTouched;
	[SerializeField] protected GameObject magicEffect;
	[SerializeField] protected GameObject imageCorrectOnFailure;
	
	protected bool isInit;
	protected bool isText;
	protected bool checkHideCompleted;
	
	protected float widthAll;
		
	protected int totalItems;
	
	protected List<ItemData> items;
	
	protected GameObject magicCurrent;
	protected GameObject imageCorrectCurrent;
		
	protected void InitAll(bool isText, string questionText = "", 
							AudioClip soundQuestion = null, AudioClip soundFinishedQuestion = null,
							int idSuccess = 0, int idEngine = 0)
	{
		if (id != idEngine)
			id = idEngine;
		
		// A 0 here keeps the inspector value, so a call cannot switch the answer to option 0 when
		// the inspector holds another index.
		if (idSuccess != 0)
			this.idSuccess = idSuccess;
		
		if (soundFinishedQuestion != null)
			soundOnFinishedQuestion = soundFinishedQuestion;
		
		this.isText = isText;
		
		updateEnabled = true;
		
		items = new List<ItemData>();
	
		isInit = checkHideCompleted = false;
		widthAll = 0;
		
		MakePopupItems();
		
		if (textMeshQuestion != null)
			MakeQuestion(questionText, soundQuestion);
				
		if (isText)		
			InitTexts();
		else		    
			InitImages();
		
		// Shuffling comes after Ids are assigned, so each Id keeps its option index while list
		// order becomes display order.
		Utilities.ShuffleItems<ItemData>(items);
		
		CommonInit();
		SetPositions();
		
		// Set last, so InteractiveControl ignores taps until every item exists and has been
		// placed.
		isInit = true;
	}
	
	protected abstract void InitImages();
	protected abstract void InitTexts();

    protected abstract void SetPositions();
	
	protected override void Hide()
	{
		for (int i = 0; i < totalItems; i++)
			if (isText)
			{
				if (items[i].BgImage != null)
				{
					VisibilityItems.HideFade(items[i].BgImage, 0.5f, 0);
					items[i].BgImage.collider.enabled = false;
				}
				
				VisibilityItems.HideFade(items[i].TextMesh.gameObject, 0.5f, 0);
				items[i].TextMesh.gameObject.collider.enabled = false;
			}

			else
			{
				VisibilityItems.HideFade(items[i].Image, 0.5f, 0);
				items[i].Image.collider.enabled = false;
			}
		
		if (imageCorrectCurrent != null)
			VisibilityItems.HideFade(imageCorrectCurrent, 0.5f, 0);

		CommonHide();
	}
	
	protected override void InteractiveControl (Ray ray)
	{
		RaycastHit hit;
		
		if (isInit && Physics.Raycast(ray, out hit))
		{
			for (int i = 0; i < totalItems; i++)
				if (hit.collider.name == items[i].Id.ToString())
				{
					updateEnabled = false;
					CheckSuccess(items[i].Id, i);
				}
		
			// Runs even after an item matched, so the close and sound buttons share the same
			// raycast.
			CheckButtonTouched(ray, hit);
		}
	}
	
	private void CheckSuccess(int idItem, int indexItem)
	{
		if (idItem == idSuccess)
		{
			if (soundTouched != null)
				AudioSource.PlayClipAtPoint(soundTouched, Vector3.zero);
			
			if (magicEffect != null)
			{
				magicCurrent = (GameObject)Instantiate(magicEffect);
				magicCurrent.transform.parent = transform;
				
				GameObject itemTouched = isText ? items[indexItem].TextMesh.gameObject : items[indexItem].Image;
				// Moves the effect 0.2 further from zero on the item's side of Z; e.g. -2 becomes
				// -2.2.
				float z = itemTouched.transform.position.z < 0 ? itemTouched.transform.position.z - .2f : itemTouched.transform.position.z + .2f;
				magicCurrent.transform.position = new Vector3(itemTouched.transform.position.x + itemTouched.renderer.bounds.size.x/2, 
															itemTouched.transform.position.y - itemTouched.renderer.bounds.size.y/2, 
															z);
			}
			
			// SUCCESS goes out at once, while the hide waits delayHideSuccess so the touched
			// effect can be seen.
			Invoke("Hide", delayHideSuccess);
			dispatch(SUCCESS);
		}

		else if (imageCorrectOnFailure != null)
		{
			GameObject itemCurrent = GetItemCorrect();			
			// Blocks further picks while the marker is on screen; the later Hide fades and
			// disables every item.
			isInit = false;
			
			if (soundOnFailure != null)
				AudioSource.PlayClipAtPoint(soundOnFailure, Vector3.zero);
			
			imageCorrectCurrent = InstantiateGameObject(imageCorrectOnFailure);
			
			float posX, posY;
			
			if (placeInRows)
			{
				// In rows the marker sits left of the correct text; otherwise it is centered under
				// the correct item, marginTop below its bottom.
				posX = itemCurrent.transform.position.x - imageCorrectCurrent.renderer.bounds.size.x - marginLeftImageCorrectOnFailure;
				posY = itemCurrent.transform.position.y + imageCorrectCurrent.renderer.bounds.size.y / 2 - marginTopImageCorrectOnFailure;
			}
			else
			{
				posX = itemCurrent.transform.position.x + itemCurrent.renderer.bounds.size.x / 2 - imageCorrectCurrent.renderer.bounds.size.x / 2;
				posY = itemCurrent.transform.position.y - itemCurrent.renderer.bounds.size.y - marginTopImageCorrectOnFailure;
			}
						
			imageCorrectCurrent.transform.position = new Vector3(posX, posY, itemCurrent.transform.position.z);
			
			VisibilityItems.ShowFade(imageCorrectCurrent, 0.3f, 0);
			
			Invoke("GoFailureOnFinishedShowImageCorrect", delayHideOnShowImageCorrect);
		}
		
		else
		{
			Hide();
			Failure();
		}
	}
	
	private void GoFailureOnFinishedShowImageCorrect()
	{
		Hide();
		dispatch(FAILURE);
	}
	
	private GameObject GetItemCorrect()
	{
		GameObject itemCurrent = null;
		
		// The loop keeps scanning after a match, and returns null if no item carries idSuccess.
		for (int i = 0; i < totalItems; i++)
			if (idSuccess == items[i].Id)
			{
				if (isText)
					itemCurrent = items[i].TextMesh.gameObject;
				else
					itemCurrent = items[i].Image;
			}
		
		return itemCurrent;
	}
	
	/// <summary>
	/// True only when no item's SCFade reports visible; it stops at the first visible item.
	/// </summary>
	private bool CheckFadeItems()
	{
		SCFade fade;
		bool complete = true;
				
		for (int i = 0; i < totalItems; i++)
		{
			if (isText)
				fade = items[i].TextMesh.GetComponent<SCFade>();
			else
				fade = items[i].Image.GetComponent<SCFade>();
			
			if (fade.isVisible())
			{
				complete = false;
				break;
			}
		}
		
		return complete;
	}
	
	protected override void DestroyItems()
	{
		for (int i = 0; i < totalItems; i++)
			if (isText)
			{
				Destroy(items[i].TextMesh.gameObject);
 				
				if (items[i].BgImage != null)
					Destroy(items[i].BgImage);
			}
				
		items.Clear();
		// Reset so that Hide and this loop do nothing on items that no longer exist.
		totalItems = 0;
				
		if (magicCurrent != null)
			Destroy(magicCurrent);
		
		if (imageCorrectCurrent != null)
			Destroy(imageCorrectCurrent);
		
		CommonDestroy();
	}
	
	/// <summary>
	/// Id is the option's original index; text items use TextMesh and maybe BgImage, image items
	/// use Image.
	/// </summary>
	protected class ItemData
	{
		public int Id;
		
		public string Text;
		
		public GameObject Image;
		public TextMesh TextMesh;
		public GameObject BgImage;
	}
}
