/*
 * Makes one clone of instance at the owner after spawn() is called, once both are set; otherwise
 * the request waits. The clone is placed up to 1.5 units below the owner and scaled evenly by a
 * factor from 0.85 to 3. When UsesMoveScript and RandomizeDirection are on, it also gets random
 * angle, moveToTheRight and omega values on its Move component.
 */
using UnityEngine;

public class SCSpawnerOld : MonoBehaviour
{
	public GameObject owner;
	public GameObject instance;

	private bool newInstance;

	public bool UsesMoveScript;
	public bool RandomizeDirection = true;

	void spawn()
	{
		this.newInstance = true;
	}


	// Use this for initialization
	void Start()
	{
	
	}

	// Update is called once per frame
	void Update()
	{
		if(this.newInstance && this.owner != null && this.instance != null)
		{
			this.newInstance = false;

			GameObject g = (GameObject) Instantiate(
				this.instance,
				this.owner.transform.position,
				this.instance.transform.rotation
				);

			if(this.UsesMoveScript && this.RandomizeDirection) {
				Move m = g.GetComponent<Move>();
				if(m != null) {
					m.angle = Random.Range(-90f, 90f);
					m.moveToTheRight = Random.Range(0, 2) != 0 ? true : false;
					m.omega = Random.Range(0.5f, 2.0f);
				}
			}

			g.transform.position = new Vector3(
				this.owner.transform.position.x,
				this.owner.transform.position.y - Random.Range(0, 1.5f),
				this.owner.transform.position.z
				);

			float sc = Random.Range(0.85f, 3.0f);
			g.transform.localScale = new Vector3(sc, sc, sc);

		}
	}
}
