/*
 * Shows a question whose answers are strings drawn as text meshes. In row mode each text gets its
 * own collider and is stacked centered down the screen; otherwise each text sits on an
 * instantiated background that takes the hits and the background row is laid out left to right.
 * Init can replace the inspector strings, then hands off to InitAll in text mode.
 */
using UnityEngine;

public class SelectTextEngine : SelectItemEngine
{
	private const float DURATION_ITEM = 0.5f;
	private const float DELAY_ITEM = 0.6f;

	[Header ("-- Own Assets --")]
    [SerializeField] 
    private GameObject bgImage;
	[SerializeField] 
	private string[] optionsText;
	[SerializeField]
	private TextMesh textMeshAnswer;
	[SerializeField]
	private float posYTextCorrection = 0.15f;
	[SerializeField]
	private float marginTopItems = 0.5f;
    [SerializeField] 
    private Vector3 scaleBgImage = new Vector3(1f, 1f, 1f);
		
	public void Init(string questionText = "", 
					AudioClip soundQuestion = null, AudioClip soundFinishedQuestion = null,
					string[] optionsText = null, 
					int idSuccess = 0, int idEngine = 0)
	{
		if (optionsText != null)
			this.optionsText = optionsText;
		
		InitAll(true, questionText, soundQuestion, soundFinishedQuestion, idSuccess, idEngine);
	}
	
	protected override void InitTexts() 
	{
		totalItems = optionsText.Length;
		
		for (int i = 0; i < totalItems; i++)
		{
			items.Add(new ItemData());
			ItemData item = items [i];
			
			// In rows the text is the hit target; otherwise the collider-less text rides on a
			// background named by its index, which is what taps hit.
			if (placeInRows)
			{
				item.TextMesh = MakeTextMesh(textMeshAnswer, optionsText[i], i);
			}
			
			else
			{
				item.TextMesh = MakeTextMesh(textMeshAnswer, optionsText[i], i, false);
				
				item.BgImage = (GameObject)Instantiate(bgImage);
				
				item.BgImage.transform.parent = transform;
				item.BgImage.transform.localScale = scaleBgImage;
				
				item.BgImage.name = i.ToString();
				
				// Only backgrounds add width, yet margins are added in both modes; SetPositions
				// reads widthAll only in background mode.
				widthAll += item.BgImage.renderer.bounds.size.x;
			}
			
			items[i].Text = optionsText[i];
			item.Id = i;
			
			if (i > 0) 
				widthAll += marginLeftItems;
		}
	}
		
	protected override void InitImages(){}

	protected override void SetPositions()
	{
		float posX = 0, posX2 = 0;
		float posYCurrent = 0;
		
		for (int i = 0; i < totalItems; i++) 
		{
			GameObject textCurrent;
			
			if (placeInRows)
			{
				textCurrent = items[i].TextMesh.gameObject;
				// Rows step down by text height plus marginTopItems; e.g. y 0.3, height 0.6 and
				// margin 0.5 put row 2 at -1.9.
				posYCurrent = positionItems.y - (textCurrent.renderer.bounds.size.y + marginTopItems) * i;
				textCurrent.transform.position = new Vector3(MathUtilities.GetCentralX(textCurrent.renderer.bounds.size.x), posYCurrent, positionItems.z);
			}
				
			else
			{
				if (i == 0)
				{
					float centralX = isCenterItemsX ? MathUtilities.GetCentralX(widthAll) : positionItems.x;
					posX = centralX;
					posX2 = centralX;
				}
				
				GameObject itemCurrent = items[i].BgImage;
				textCurrent = itemCurrent;
				
				itemCurrent.transform.position = new Vector3(posX, positionItems.y, positionItems.z);
				
				posX = itemCurrent.transform.position.x + itemCurrent.renderer.bounds.size.x + marginLeftItems;
				
				// Centers the text on its background horizontally and vertically, lowered by
				// posYTextCorrection and 0.1 nearer in Z; e.g. a background at x 0 and 4 wide with
				// a 2-wide text gives x 1.
				items[i].TextMesh.transform.position = new Vector3(itemCurrent.transform.position.x + itemCurrent.renderer.bounds.size.x / 2 - items[i].TextMesh.renderer.bounds.size.x / 2, 
																	itemCurrent.transform.position.y - itemCurrent.renderer.bounds.size.y / 2 + items[i].TextMesh.renderer.bounds.size.y / 2 - posYTextCorrection, 
																	itemCurrent.transform.position.z - .1f);
				
				VisibilityItems.ShowFade(items[i].TextMesh.gameObject, DURATION_ITEM, DELAY_ITEM);
			}
		
			// In background mode textCurrent is the background, so both the background and, above,
			// its text fade in.
			VisibilityItems.ShowFade(textCurrent, DURATION_ITEM, DELAY_ITEM);
		}
	}
}
