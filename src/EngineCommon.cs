/*
 * Base for popup question engines: subclasses build a popup, question text and optional close and
 * sound buttons with MakePopupItems and MakeQuestion, then CommonInit plays the question audio,
 * fades them in and enables input. While updateEnabled holds, Update turns a released touch or
 * left click into a camera ray for the subclass's InteractiveControl, which can pass hits on to
 * CheckButtonTouched. SelectItemEngine's Hide ends with CommonHide, which fades the shared items
 * out and later triggers DestroyItems, whose override ends in CommonDestroy. Outcomes go out
 * through dispatch as SUCCESS, FAILURE or CLOSED.
 */
using UnityEngine;

public abstract class EngineCommon : EventDispatcher
{
	public const string SUCCESS = "success";
	public const string FAILURE = "failure";
	public const string CLOSED = "closed";
	
	/// <summary>
	/// Seconds between starting the 0.3-second hide fades in CommonHide and destroying the items,
	/// so the fades get time to play first.
	/// </summary>
	private const float DELAY_DESTROY = 0.5f;
	private static readonly float Z_SIZE_COLLIDER = 2;
	
	[SerializeField] 
	protected int id;
	public int Id { get { return id; } }
	
	[Header ("-- Common Properties --")]
    [SerializeField] 
    private bool isCenterPopup = true;
    [SerializeField] 
    private Vector3 positionPopup = new Vector3(0, 5.2f, -1);
	[SerializeField]
	private Vector3 scalePopup = new Vector3(1f, 1.05f, 1f); 
		
	[SerializeField] 
	protected string questionText = "The question is..";	
	[SerializeField] 
	protected bool isCenterQuestionX = true;
	[SerializeField] 
	protected Vector3 positionQuestion = new Vector3(0, 2.5f, -2);
	[SerializeField] 
	protected Vector3 positionSoundQuestionButton = new Vector3(-6.75f, 3.48f, -3);
		
	[Header ("-- Common Assets --")]
	[SerializeField] protected GameObject bgPopup;
	[SerializeField] protected GameObject bgCloseButton;
	[SerializeField] protected GameObject bgSoundQuestionButton;
		
	[SerializeField] protected TextMesh textMeshQuestion;
	
	[SerializeField] protected AudioClip soundQuestion;
	[SerializeField] protected AudioClip soundOnFinishedQuestion;
	[SerializeField] protected AudioClip soundOnFailure;
		
	protected GameObject popup;
	protected GameObject closeButton;
	protected GameObject soundQuestionButton;
	protected TextMesh question;
	
	protected SCTaleManager manager;
	
	private AudioSource audioSource;
	
	protected bool updateEnabled;
	/// <summary>
	/// Set only when the close button starts the hide; CommonDestroy reads it to dispatch CLOSED
	/// once, then clears it.
	/// </summary>
	protected bool sendEventClosed;
	protected bool soundQuestionEnabled;
	
	protected Ray currentRay;
	
	protected void Awake()
	{
		manager = SCTaleManager.Instance;
		
		soundQuestionEnabled = true;
		sendEventClosed = false;
	}
	
	protected virtual void Update()
	{
		if (updateEnabled)
		{
			// Only the first touch is read, and only in the frame it ends, so a tap acts on
			// release just like the mouse branch below.
			if (manager.IsTouchDevice && Input.touchCount > 0 && Input.touches [0].phase == TouchPhase.Ended) 
				InteractiveControl(Camera.main.ScreenPointToRay(Input.touches[0].position));
			else if (!manager.IsTouchDevice && Input.GetMouseButtonUp(0))
				InteractiveControl(Camera.main.ScreenPointToRay(Input.mousePosition));
		}
	}
	
	protected void CheckButtonTouched(Ray ray, RaycastHit hit)
	{
		// Buttons are told apart by comparing collider names, not objects, and the sound button is
		// checked before the close button.
		if (soundQuestionButton != null && hit.collider.name == soundQuestionButton.collider.name)
		{
			updateEnabled = false;
			PlaySoundQuestion();
			
			manager.PlayButtonClickSound();
			updateEnabled = true;
		}
		
		else if (closeButton != null && hit.collider.name == closeButton.collider.name)
		{
			manager.PlayButtonClickSound();
			
			updateEnabled = false;
			sendEventClosed = true;
						
			Hide();
		}
	}
		
	protected abstract void InteractiveControl(Ray ray);	
	protected abstract void Hide();	
	protected abstract void DestroyItems();
	
	/// <summary>
	/// An empty or null text or a null clip keeps the value set in the inspector.
	/// </summary>
	protected void MakeQuestion(string questionText, AudioClip soundQuestion)
	{
		if (!string.IsNullOrEmpty(questionText)) 
			this.questionText = questionText;
		
		if (soundQuestion != null) 
			this.soundQuestion = soundQuestion;
			
		// Without a question text-mesh template neither the question nor the sound button is
		// built, though the text and clip above are still stored.
		if (textMeshQuestion != null)
		{
			question = (TextMesh)Instantiate(textMeshQuestion);
			question.text = this.questionText;
						
			question.transform.parent = transform;
			question.transform.position = positionQuestion;
			
			// Only X is replaced, with a center derived from the rendered text width; Y and Z stay
			// as given by positionQuestion.
			if (isCenterQuestionX)
				question.transform.position = new Vector3(MathUtilities.GetCentralX(question.renderer.bounds.size.x), question.transform.position.y, question.transform.position.z);

			if (bgSoundQuestionButton != null)
			{
				soundQuestionButton = (GameObject)Instantiate(bgSoundQuestionButton);
				soundQuestionButton.transform.parent = transform;
				soundQuestionButton.transform.position = positionSoundQuestionButton;
			}
		}
	}
	
	protected void MakePopupItems()
	{
		popup = (GameObject)Instantiate(bgPopup);
		popup.transform.parent = transform;
		popup.transform.localScale = scalePopup;
				
		if (isCenterPopup)
			popup.transform.position = new Vector3(MathUtilities.GetCentralX(popup.renderer.bounds.size.x), positionPopup.y, positionPopup.z);
		else
			popup.transform.position = positionPopup;		

		if (bgCloseButton != null)
		{
			closeButton = (GameObject)Instantiate(bgCloseButton);
			closeButton.transform.parent = transform;
			// Taking the popup's position as its left and top edge, the button goes half its width
			// in from the right edge and half its height down, one unit lower in Z; e.g. popup x
			// -4 and width 8 with a 1-wide button give x 3.5.
			closeButton.transform.position = new Vector3(popup.transform.position.x + popup.renderer.bounds.size.x - closeButton.renderer.bounds.size.x / 2, 
													popup.transform.position.y - closeButton.renderer.bounds.size.y / 2, 
													popup.transform.position.z - 1);			
		}
	}
	
	protected void PlaySoundQuestion()
	{
		if (soundQuestion != null)
		{
			if (audioSource == null)
				audioSource = gameObject.AddComponent<AudioSource>();
			 
			audioSource.clip = soundQuestion;
	
			// Drops a follow-up still pending from an earlier play, so replaying the question
			// restarts the chain instead of queuing two follow-ups.
			CancelInvoke("PlaySoundOnFinishedQuestion");
			audioSource.Stop();
			audioSource.Play();
			
			if (soundOnFinishedQuestion != null)
				Invoke("PlaySoundOnFinishedQuestion", audioSource.clip.length);
		}
	}
	
	private void PlaySoundOnFinishedQuestion()
	{
		// CommonDestroy clears this reference, so a follow-up that fires after teardown plays
		// nothing.
		if (audioSource != null)
		{
			audioSource.clip = soundOnFinishedQuestion;

			audioSource.Stop();
			audioSource.Play();
		}
	}
	
	protected GameObject InstantiateGameObject(GameObject defaultGameObject)
	{
		GameObject currentGameObject = (GameObject)Instantiate(defaultGameObject);
		currentGameObject.transform.parent = transform;
		
		return currentGameObject;
	}
		
	protected TextMesh MakeTextMesh(TextMesh tmCommmon, string text, int id, bool hasCollider = true)
	{
		TextMesh tmOption = (TextMesh)Instantiate(tmCommmon);
		tmOption.text = text;
		tmOption.transform.name = id.ToString();
		tmOption.transform.parent = transform;

		BoxCollider boxCollider = tmOption.GetComponent<BoxCollider>();
		
		if (hasCollider)
		{
			// Sizes the collider to the rendered text and shifts its center half a width right and
			// half a height down; e.g. a 3 by 1 text gives size (3, 1, 2) and center (1.5, -0.5,
			// z).
			boxCollider.size = new Vector3(tmOption.renderer.bounds.size.x, tmOption.renderer.bounds.size.y, Z_SIZE_COLLIDER);
			
			boxCollider.center = new Vector3(boxCollider.size.x / 2, -boxCollider.size.y / 2, boxCollider.center.z);
		}
		else
			boxCollider.enabled = false;
		
		return tmOption;
	}
	
	protected void Failure()
	{
		if (soundOnFailure != null)
			AudioSource.PlayClipAtPoint(soundOnFailure, Vector3.zero);
		
		dispatch(FAILURE);
	}
	
	protected void CommonInit()
	{
		PlaySoundQuestion();
		
		if (popup != null)
			VisibilityItems.ShowFade(popup, 0.5f, 0);

		if (closeButton != null)
			VisibilityItems.ShowFade(closeButton, 0.5f, 0);
		
		if (question != null)
			VisibilityItems.ShowFade(question.gameObject, 0.5f, 0);
			
		if (soundQuestionButton != null)
			VisibilityItems.ShowFade(soundQuestionButton, 0.5f, 0);
		
		updateEnabled = true;
	}
	
	protected void CommonHide()
	{
		if (popup != null)
			VisibilityItems.HideFade(popup, 0.3f, 0);

		if (closeButton != null)
			VisibilityItems.HideFade(closeButton, 0.3f, 0);
		
		if (question != null)
			VisibilityItems.HideFade(question.gameObject, 0.3f, 0);
			
		if (soundQuestionButton != null)
			VisibilityItems.HideFade(soundQuestionButton, 0.3f, 0);
		
		// Called by name, so the subclass's DestroyItems override runs once DELAY_DESTROY has
		// passed.
		Invoke("DestroyItems", DELAY_DESTROY);
	}
	
	protected void CommonDestroy()
	{
		if (question != null)
			Destroy(question.gameObject);
		Destroy(popup);
		Destroy(closeButton);
		Destroy(soundQuestionButton);
		
		if (sendEventClosed)
		{
			sendEventClosed = false;
			dispatch(CLOSED);
		}
		
		// Stopping cuts off any clip still playing; the reference is dropped, so the next
		// PlaySoundQuestion adds another AudioSource component.
		if (audioSource != null)
		{
			audioSource.Stop();
			audioSource = null;
		}
	}	
}
