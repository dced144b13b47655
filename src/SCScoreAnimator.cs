/*
 * Plays a one-shot score pop. The sprite starts hidden; Execute shows it and moves it from a start
 * point to an end point over TotalDuration, fading in while growing during the first third and
 * fading out while shrinking afterwards. Execute also increments the tale counter for ScoreType,
 * and when the run ends the counters are refreshed if that call returned true. On the following
 * frame the renderer and the component are switched off.
 */
using UnityEngine;

public class SCScoreAnimator : MonoBehaviour
{

	public enum Type {

		Surprise = 0,
		Challenge = 1

	}

	public SCScoreAnimator.Type ScoreType;

	private Uni2DSprite mSprite;

	/// <summary>
	/// Fraction of TotalDuration spent fading in; with 3 seconds that is about 1 second.
	/// </summary>
	private static readonly float fadeIn = 0.333f;

	public float initialScale = 2;
	public float finalScale = 0.50f;

	public float TotalDuration = 3;

	public SCTaleSheetController TaleController;

	public Vector3 PositionAtStart;
	public Vector3 PositionAtEnd;
	private bool mEnabled;
	private bool mStarted;
	private bool mEnded;
	private float mDelta;
	private Vector3 mFinalPosition;
	private Vector3 mStartPosition;
	bool mInc;


	// Use this for initialization
	void Start()
	{

		this.mEnabled = true;

		this.mSprite = this.gameObject.GetComponent<Uni2DSprite>();
		this.mSprite.VertexColor = new Color(1.0f, 1.0f, 1.0f, 0);
		this.gameObject.renderer.enabled = false;
	}


	public void Execute(Vector3 StartPosition, Vector3 EndPosition) {
		this.PositionAtStart = StartPosition;
		this.PositionAtEnd = EndPosition;
		Execute();
	}


	public void Execute() {

		// Only x and y come from the given points; the object keeps its own z.
		this.mStartPosition = new Vector3(PositionAtStart.x, PositionAtStart.y, this.gameObject.transform.position.z);
		this.mFinalPosition = new Vector3(PositionAtEnd.x, PositionAtEnd.y, this.gameObject.transform.position.z);
		this.mStarted = true;

		this.mDelta = 0;


		this.gameObject.renderer.enabled = true;

		if(TaleController != null) {

			Debug.Log("*** SCScoreAnimation execute() incrementing score of type " + this.ScoreType);
			this.mInc = SCTaleManager.Instance.IncrementCounter(TaleController, this.ScoreType);
			
		}


	}


	// Update is called once per frame
	void Update()
	{

		if(this.mEnabled) {

			if(this.mStarted) {


				float t = this.mDelta/this.TotalDuration;

				// position
				this.gameObject.transform.position = Vector3.Lerp(this.mStartPosition, this.mFinalPosition, t);

				if(t < fadeIn) {

					// fade In
					float fade = t/fadeIn;

					this.mSprite.VertexColor = new Color(1.0f, 1.0f, 1.0f, fade);
					// scale
					float scale = Mathf.Lerp(this.finalScale, this.initialScale, fade);
					this.gameObject.transform.localScale = new Vector3(scale, scale, 1);


				} else {

					// fade out
					float fade = Mathf.Lerp(0, 1, (t - fadeIn)/(1-fadeIn));
					// For example, with TotalDuration 3 at 2 seconds, t is 0.667 and fade is about
					// 0.5, giving alpha 0.75 and, with the default scales, Lerp(2, 0.5, 0.5) =
					// 1.25.
					this.mSprite.VertexColor = new Color(1.0f, 1.0f, 1.0f, (1.0f - fade * fade));

					// scaling
					float scale = Mathf.Lerp(this.initialScale, this.finalScale, fade);
					this.gameObject.transform.localScale = new Vector3(scale, scale, 1);


					// This check comes before mDelta grows, so this branch runs on the first frame
					// drawn with t at or past 1.
					if(this.mDelta >= this.TotalDuration) {
						this.mStarted = false;
						this.mEnded = true;
						this.mDelta = 0;


						// reset final placement
						this.gameObject.transform.position = this.mFinalPosition;

						// reset final scale
						this.gameObject.transform.localScale = new Vector3(this.finalScale, this.finalScale, 1);


						if(this.mInc) {
							this.TaleController.RefreshCounters();
						}

					}

				}

				this.mDelta += Time.deltaTime;

			} else {

				// Turning off takes one more frame after the run ends; after that, Update no
				// longer runs for this component.
				if(this.mEnded) {
					this.mEnabled = false;
					this.gameObject.renderer.enabled = false;
					this.enabled = false;
				}
			}
		}
	}

}
