using UnityEngine;

public class Train : MonoBehaviour {


    // Use this for initialization
    void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Runs every physics step, so the force acts continuously and keeps accelerating the body
	/// along negative X.
	/// </summary>
	void FixedUpdate()
	{
			rigidbody.AddForce(-5f, 0f, 0f);
	}

}
