/*
 * Sends a named event to a chosen PlayMaker FSM again and again, at random intervals between
 * minValue and maxValue seconds. Start finds the FSM by name on targetObject; Update adds up
 * elapsed time until it passes the drawn interval, fires the event, then draws a new interval on
 * the next frame.
 */
using UnityEngine;

public class SCRandomizer : MonoBehaviour
{

	public float minValue = 3;
	public float maxValue = 10;
	public GameObject targetObject;
	public string fsmName;
	public string eventName;

	private float targetValue;
	private float currValue;
	private PlayMakerFSM fsm;
	private bool isExecuting;
	private bool isInitialized;


	// Use this for initialization
	void Start()
	{

		this.isExecuting = true;
		this.isInitialized = false;

		PlayMakerFSM[] fsms = this.targetObject.GetComponents<PlayMakerFSM>();

		foreach(PlayMakerFSM f in fsms) {

			if(f.FsmName.CompareTo(this.fsmName) == 0) {
				fsm = f;
				break;
			}
		}


		// Without a matching FSM isInitialized stays false, so Update never fires anything.
		if(this.fsm != null) {

			this.targetObject = null;
			this.fsmName = null;

			this.isInitialized = true;
			this.currValue = 0;
			this.targetValue = Random.Range(minValue, maxValue);
			this.isExecuting = false;
		}
	}


	void onDestroy() {

		this.fsm = null;
		this.eventName = null;
		this.isExecuting = false;
		this.isInitialized = false;
	}

	// Update is called once per frame
	void Update()
	{

		if(this.isInitialized) {

			if(isExecuting) {

				// For example, with a target of 4.2, time adds up until it first passes 4.2, and
				// then the event is sent.
				if(this.currValue <= this.targetValue) {
					this.currValue += Time.deltaTime;
				} else {
					this.isExecuting = false;
					this.fsm.SendEvent(this.eventName);
				}

			} else {

				this.currValue = 0;
				this.targetValue = Random.Range(minValue, maxValue);
				this.isExecuting = true;
			}

		}

	}
}
