/*
 * Passes Play, Pause and Stop to the ParticleSystem on this object, looked up once in Awake.
 */
using UnityEngine;

public class SCParticleSystem : MonoBehaviour
{

	private ParticleSystem particles;


	void Awake()
	{
		this.particles = gameObject.GetComponent<ParticleSystem>();

	}


	public void Play() {

		this.particles.Play();

	}


	public void Pause() {

		this.particles.Pause();

	}


	public void Stop() {

		this.particles.Stop();

	}



}
