using UnityEngine;

public class SCParticleSystem : MonoBehaviour
{

	private ParticleSystem p;


	void Awake()
	{
		// Needs a ParticleSystem on this object; Play, Pause and Stop use it without a check.
		this.p = gameObject.GetComponent<ParticleSystem>();

	}


	public void Play() {

		this.p.Play();

	}


	public void Pause() {

		this.p.Pause();

	}


	public void Stop() {

		this.p.Stop();

	}



}
