// Stand-in for the Unity engine (UnityEngine.AudioSource): nothing is heard; a source keeps its
// clip and plays it for the clip's length, or round and round while it loops.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		private static readonly List<AudioSource> playing = new List<AudioSource>();

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;

		/// <summary>Seconds into the clip.</summary>
		public float time;

		public bool isPlaying { get { return playing.Contains(this); } }

		public void Play()
		{
			time = 0;
			if (clip != null && !playing.Contains(this)) playing.Add(this);
		}

		public void Stop()
		{
			time = 0;
			playing.Remove(this);
		}

		public void PlayOneShot(AudioClip clip) { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			PlayClipAtPoint(clip, position, 1f);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Object.Destroy(go, clip != null ? clip.length : 0);
		}

		internal static void Advance(float deltaTime)
		{
			foreach (AudioSource source in playing.ToArray())
			{
				if (!IsAlive(source) || !source.gameObject.activeInHierarchy)
				{
					playing.Remove(source);
					continue;
				}
				source.time += deltaTime;
				if (source.time < source.clip.length) continue;
				if (source.loop) source.time %= source.clip.length > 0 ? source.clip.length : 1;
				else playing.Remove(source);
			}
		}
	}

	/// <summary>Stand-in for the legacy Animation component: it only knows whether it plays.</summary>
	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		public bool Play()
		{
			isPlaying = true;
			return true;
		}
	}

	/// <summary>Stand-in for the Shuriken particle system: nothing is drawn, it keeps its state.</summary>
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }

		public void Play() { isPlaying = true; isPaused = false; }
		public void Pause() { isPaused = isPlaying; isPlaying = false; }
		public void Stop() { isPlaying = isPaused = false; }
	}

	/// <summary>Stand-in for the legacy particle emitter: nothing is drawn, it keeps its settings.</summary>
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float maxEnergy = 3f;
	}
}
