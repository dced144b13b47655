using UnityEngine;

public class SCMove : MonoBehaviour
{
	public float a;
	public float TTL = 30;
	public bool FollowTrajectory = true;

	public float v = 1f;
	public float r = 1f;
	public float w = 0.1f;

	private float t = 0;
	private int ccw;
	private Vector3 startPosition;

	// Use this for initialization
	void Start()
	{
		t = 0;
		// Picks a spin direction of +1 or -1, once per instance.
		this.ccw = Random.Range(0, 2) == 0 ? 1 : -1;
		this.startPosition = gameObject.transform.position;
	}

	// Update is called once per frame
	void Update()
	{
		t += Time.deltaTime;

		// A negative TTL turns off expiry; the small epsilon still lets a TTL of zero expire.
		if(TTL > -0.00001f && this.t > TTL) {
			Destroy(this.gameObject);
			return;
		}


		// The wobble grows from 10% to full size over the lifetime, e.g. halfway gives 0.55; with
		// a negative TTL it stays at 0.1.
		float speedScale = Mathf.Lerp(0.1f, 1, this.t/TTL);

		// w is in cycles per second.
		float phase = 2 * Mathf.PI * w * t * ccw;
		float arcPhi = (this.a * Mathf.Deg2Rad);

		// uniform velocity along horizon
		this.gameObject.transform.position = this.startPosition + new Vector3(
			this.v * Mathf.Cos(arcPhi) * t,
			this.v * Mathf.Sin(arcPhi) * t,
			0);

		// Added to the position just rebuilt from startPosition, so the offset never piles up across frames.
		gameObject.transform.position += speedScale * new Vector3(
			r * Mathf.Cos(Mathf.PI * Mathf.Cos(phase)) + rnd(),
			r * Mathf.Abs(Mathf.Sin(Mathf.PI * Mathf.Cos(phase))) + rnd(),
			0);

		if(this.FollowTrajectory) {
			transform.rotation = Quaternion.AngleAxis(phase * Mathf.Rad2Deg + this.a, Vector3.forward);
		}

	}

	public void Reset()
	{
		this.t = 0;
	}

	void OnTriggerEnter(Collider other)
	{
		Destroy(this.gameObject);
	}


	// random noise
	float rnd()
	{
		return (0.05f) * Random.Range(Mathf.Min(v, r), Mathf.Max(v, r)) * Time.deltaTime;
	}


}
