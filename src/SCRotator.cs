/*
 * Spins the object about its z axis at RevsPerMinute, easing the speed up or down when started or
 * stopped. start and stop only set the wanted state. The next UpdateState sees the change and
 * resets the timer and target, and later frames blend the current speed toward the target over
 * AccelerationTime or DecelerationTime before snapping to it.
 */
using UnityEngine;

public class SCRotator : MonoBehaviour
{

	public enum State
	{

		Stopped = 0,
		Started = 1

	}

	public float RevsPerMinute = 5;
	public float AccelerationTime = 3;
	public float DecelerationTime = 3;
	public SCRotator.State InitialState;


	private float mCurrRpm;
	private float mTargetRpm;
	private float mTime;

	private State mPrevState;
	private State mCurrState;

	/// <summary>
	/// Turns RPM into degrees per second: 360 degrees a turn over 60 seconds, e.g. 5 RPM is 30.
	/// </summary>
	private static readonly float mRpmToDegreesPerSecond = 360 / 60.0f;



	// Use this for initialization
	void Start()
	{

		mCurrState = this.InitialState;
		mPrevState = this.InitialState;

		switch(mCurrState) {

		case State.Started:

				mCurrRpm = RevsPerMinute; 
				mTargetRpm = RevsPerMinute;
				mTime = AccelerationTime + 1.0f; // to avoid timer to block

				break;

		case State.Stopped:

				mCurrRpm = 0; 
				mTargetRpm = 0;
				mTime = DecelerationTime + 1.0f; // to avoid timer to block

				break;

		}

	}

	// Update is called once per frame
	void Update()
	{
		UpdateState();
	}


	public void start() {
		Debug.Log("START!!!");
		mCurrState = State.Started;
	}


	public void stop() {
		Debug.Log("STOP!!!");
		mCurrState = State.Stopped;
	}



	private void UpdateState() {

		// On the frame a change is seen, only the timer and target are set, and no rotation is
		// applied until the next frame.
		if(mCurrState != mPrevState) {

			switch(mCurrState) {

			case State.Started:

					mTime = 0;
					mTargetRpm = RevsPerMinute;

					break;

			case State.Stopped:

					mTime = 0;
					mTargetRpm = 0;

					break;

			}

			mPrevState = mCurrState;

		} else {

			switch(mCurrState) {

			case State.Started:

					// Lerp starts from the speed already blended, with a growing fraction, so the
					// speed closes in faster than linearly and reaches the target once
					// mTime/AccelerationTime hits 1.
					if(mTime < this.AccelerationTime) {
						mTime += Time.deltaTime;
						// ease in
						mCurrRpm = Mathf.Lerp(mCurrRpm, mTargetRpm, mTime/this.AccelerationTime);
					} else if(mCurrRpm != mTargetRpm) {
						mCurrRpm = mTargetRpm;
					}

					// At 60 fps, a speed of 30 degrees a second turns the object 0.5 degrees per
					// frame.
					this.gameObject.transform.Rotate(new Vector3(0, 0, (mRpmToDegreesPerSecond * mCurrRpm) * Time.deltaTime));

				break;


			case State.Stopped:

					if(mTime < this.DecelerationTime) {
						mTime += Time.deltaTime;
						// ease out
						mCurrRpm = Mathf.Lerp(mCurrRpm, mTargetRpm, mTime/this.DecelerationTime);
					} else if(mCurrRpm != mTargetRpm) {
						mCurrRpm = mTargetRpm;
					}

					this.gameObject.transform.Rotate(new Vector3(0, 0, (mRpmToDegreesPerSecond * mCurrRpm) * Time.deltaTime));

				break;
			}
		}
	}

}
