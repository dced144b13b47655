/*
 * Clones prefabs at an owner's position on request: Spawn, spawn or SpawnN only record how many to
 * make, and the next Update creates them. Each clone can get an SCMove with random or ranged
 * motion values, a random tint, a scale relative to this spawner, and a message named by Payload.
 * If no prefab is set, the request stays pending until one is.
 */
using UnityEngine;

public class SCSpawner : MonoBehaviour
{
	public GameObject owner;
	public GameObject instance;
	public GameObject[] instances;

	public float TTL = 30;
	private bool isNewInstance;

	public bool UsesSCMoveScript;
	public bool RandomW;
	public float[] W;
	public bool RandomR;
	public float[] R;
	public bool RandomV;
	public float[] V;
	public bool RandomA;
	public float[] A;
	public bool RandomScale;
	public float[] Scale;
	public string Payload;

	public bool setColor = false;
	public Color[] colors;

	private int mInstances = 0;



	void Spawn()
	{
		spawn();
	}


	void spawn() {

		this.isNewInstance = true;
		this.mInstances = 1;

		if(this.owner == null) {
			this.owner = this.gameObject;
		}
	}


	void SpawnN(int n)
	{
		this.isNewInstance = true;
		this.mInstances = n;

		if(this.owner == null) {
			this.owner = this.gameObject;
		}
	}


	// Use this for initialization
	void Start()
	{
		if(this.owner == null) {
			this.owner = this.gameObject;
		}
	}


	/// <summary>
	/// Null or empty gives 1, one entry gives that value, and two or more give a random value
	/// between the first two; for example, V set to {2, 5} gives a speed from 2 to 5.
	/// </summary>
	float range(float[] vector) {

		if(vector == null || vector.Length == 0) {
			return 1.0f;
		} else if(vector.Length == 1) {
			return vector[0];
		} else {
			return Random.Range(vector[0], vector[1]);
		}
	}


	Color range(Color[] vector) {

		if(vector == null || vector.Length == 0) {
			return new Color(1, 1, 1, 1);
		} else {
			int ndx = Random.Range(0, vector.Length);
 			return vector[ndx];
		}
	}


	// Update is called once per frame
	void Update()
	{

		if(this.isNewInstance) {

			if(this.instance != null || (this.instances != null && this.instances.Length > 0)) {

				for(int i = 0; i < this.mInstances; i++) {



					GameObject prefab;

					if(this.instance != null) {
						prefab = this.instance;
					} else {
						prefab = this.instances[Random.Range(0, this.instances.Length)];
					}
					
					

					GameObject g = (GameObject) Instantiate(
						prefab,
						this.owner.transform.position,
						prefab.transform.rotation
						);

					if(this.UsesSCMoveScript) {
						
					
						
						SCMove m = g.GetComponent<SCMove>();

						if(m == null) {
							m = g.AddComponent<SCMove>();
						}

						m.TTL = this.TTL;

						// These replace the public arrays with one new random value for each
						// clone, so any ranges set there no longer apply afterwards; RandomScale
						// only takes effect when UsesSCMoveScript is on.
						if(RandomW) {
							W = new float[] { Random.Range(0.1f, 1f) };
						}
						if(RandomR) {
							R = new float[] { Random.Range(0.1f, 1f) };
						}
						if(RandomV) {
							V = new float[] { Random.Range(0.1f, 10f) };
						}
						if(RandomA) {
							A = new float[] { Random.Range(0f, 360f) };
						}
						if(RandomScale) {
							Scale = new float[] { Random.Range(0.5f, 2f) };
						}

						m.w = range(this.W);
						m.r = range(this.R);
						m.v = range(this.V);
						m.a = range(this.A);
						
					}

					// The clone must carry a Uni2DSprite; its colour is a random entry of colors,
					// or white when none are set.
					if(this.setColor) {
						g.GetComponent<Uni2DSprite>().VertexColor = this.range(colors);
					}

					// Places the clone at the owner's position with z lowered by 0.01.
					g.transform.position = new Vector3(
						this.owner.transform.position.x,
						this.owner.transform.position.y,
						this.owner.transform.position.z - 0.01f
						);

					// The clone's scale is this spawner's x and y scale times the drawn factor,
					// and the clone keeps its own z scale.
					if(this.Scale != null && this.Scale.Length > 0) {
						float sc = this.range(this.Scale);
						g.transform.localScale = new Vector3(
							this.transform.localScale.x * sc,
							this.transform.localScale.y * sc,
							g.transform.localScale.z);
					}

					if(this.Payload != null && this.Payload.Length > 0) {
						g.SendMessage(this.Payload);
					}

				}

				this.isNewInstance = false;
				this.mInstances = 0;

			}
		}
	}
}
