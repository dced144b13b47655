/*
 * Shows a question whose answers are supplied image objects: Init can replace the inspector array,
 * then hands off to InitAll in image mode. InitImages adopts each object as a child named by its
 * index, and SetPositions lays the shuffled images out left to right, fading each in.
 */
using UnityEngine;

public class SelectImageEngine : SelectItemEngine
{
	private const float DURATION_ITEM = 0.5f;
	private const float DELAY_ITEM = 0.6f;

	[Header ("-- Own Assets --")]
	[SerializeField] private GameObject[] optionsImage;
		
	public void Init(string questionText = "", 
					AudioClip soundQuestion = null, AudioClip soundFinishedQuestion = null,
					GameObject[] optionsImage = null, 
					int idSuccess = 0, int idEngine = 0)
	{
		if (optionsImage != null)
			this.optionsImage = optionsImage;
		
		InitAll(false, questionText, soundQuestion, soundFinishedQuestion, idSuccess, idEngine);
	}
	
	protected override void InitImages()
	{
		totalItems = optionsImage.Length;
		
		for (int i = 0; i < totalItems; i++)
		{
			items.Add(new ItemData());
			ItemData item = items [i];
			
			item.Image = optionsImage[i];
			item.Image.collider.enabled = true;
						
			item.Image.transform.parent = transform;
			item.Id = i;
			
			item.Image.name = i.ToString();
			
			// Sums collider widths plus one margin between neighbours; e.g. three 2-wide images
			// with margin 0.5 give 7, which SetPositions centers.
			widthAll += item.Image.collider.bounds.size.x;
			
			if (i > 0) 
				widthAll += marginLeftItems;
		}
	}
	
	protected override void InitTexts(){}

	protected override void SetPositions()
	{
		float posX = 0, posX2 = 0;

		for (int i = 0; i < totalItems; i++) 
		{
			GameObject itemCurrent = items[i].Image;

			if (i == 0) 
			{
				float centralX = isCenterItemsX ? MathUtilities.GetCentralX(widthAll) : positionItems.x;
				posX = centralX;
				posX2 = centralX;
			}

			itemCurrent.transform.position = new Vector3(posX, positionItems.y, positionItems.z);

			// The next X is this image's right edge plus the margin, measured with rendered width
			// while widthAll used collider width.
			posX = itemCurrent.transform.position.x + itemCurrent.renderer.bounds.size.x + marginLeftItems;

			VisibilityItems.ShowFade(itemCurrent, DURATION_ITEM, DELAY_ITEM);
		}
	}
}
