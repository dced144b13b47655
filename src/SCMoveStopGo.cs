/*
 * Moves the object in a straight line at a set angle in the XY plane while not paused, with speed
 * growing by the acceleration the longer it runs. Stop and Go, in either letter case, switch
 * motion off or on and clear the built-up speed, and any trigger contact destroys the object.
 */
using UnityEngine;

public class SCMoveStopGo : MonoBehaviour {

	public float speed = 1.0f;
	public float directionInDegrees;
	public float acceleration;

	public bool paused = true;

	private float accumulatedSpeed;

	// Use this for initialization
	void Start () {

		// Angles past 360 or -360 are reset to 0 rather than wrapped, so 450 becomes 0.
		if(this.directionInDegrees > 360) {
			this.directionInDegrees = 0;
		} else if(this.directionInDegrees < -360) {
			this.directionInDegrees = 0;
		}

		if(speed > 1000.0f) {
			this.speed = 1000.0f;
		}

	}


	void Stop() {
		this.paused = true;
		this.accumulatedSpeed = 0;
	}

	void Go() {
		this.paused = false;
		this.accumulatedSpeed = 0;
	}


	void stop() {
		this.paused = true;
		this.accumulatedSpeed = 0;
	}
	
	void go() {
		this.paused = false;
		this.accumulatedSpeed = 0;
	}


	// Update is called once per frame
	void Update () {


		if(!this.paused) {


			float direction = this.directionInDegrees * Mathf.PI / 180.0f;

			// Extra speed grows by the acceleration per second while moving.
			this.accumulatedSpeed += this.acceleration * Time.deltaTime;

			Vector3 vec = new Vector3(Mathf.Cos(direction), Mathf.Sin(direction), 0);

			transform.position += (vec * speed + vec * this.accumulatedSpeed) * Time.deltaTime;

		}

	}



	void OnTriggerEnter(Collider other) {
		Destroy(this.gameObject);
	}




}
