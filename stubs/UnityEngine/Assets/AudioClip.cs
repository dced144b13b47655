// Stand-in for the Unity engine (UnityEngine.AudioClip): a sound held as float samples in memory,
// interleaved by channel. Nothing is heard; the samples can be read and written.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		private readonly float[] data;
		private readonly int sampleCount;
		private readonly int channelCount;
		private readonly int sampleRate;

		internal AudioClip(string name, int samples, int channels, int frequency, float[] data)
		{
			this.name = name;
			sampleCount = samples;
			channelCount = channels;
			sampleRate = frequency;
			this.data = data ?? new float[samples * channels];
		}

		/// <summary>Samples per channel.</summary>
		public int samples { get { return sampleCount; } }

		public int channels { get { return channelCount; } }

		public int frequency { get { return sampleRate; } }

		/// <summary>Length in seconds.</summary>
		public float length { get { return sampleRate > 0 ? (float)sampleCount / sampleRate : 0f; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return Create(name, lengthSamples, channels, frequency, stream);
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			if (lengthSamples <= 0 || channels <= 0 || frequency <= 0)
			{
				Debug.LogError("AudioClip.Create: length, channels and frequency must be larger than 0");
				return null;
			}
			return new AudioClip(name, lengthSamples, channels, frequency, null);
		}

		/// <summary>
		/// Copies samples into buffer from the sample offsetSamples on (per channel), interleaved;
		/// a read past the end goes on from the start of the clip, as in Unity.
		/// </summary>
		public bool GetData(float[] buffer, int offsetSamples)
		{
			if (buffer == null || data.Length == 0) return false;
			int start = Wrap(offsetSamples * channelCount);
			for (int i = 0; i < buffer.Length; i++)
				buffer[i] = data[(start + i) % data.Length];
			return true;
		}

		/// <summary>Writes interleaved samples from the sample offsetSamples on, going on from the start past the end.</summary>
		public bool SetData(float[] buffer, int offsetSamples)
		{
			if (buffer == null || data.Length == 0) return false;
			int start = Wrap(offsetSamples * channelCount);
			for (int i = 0; i < buffer.Length; i++)
				data[(start + i) % data.Length] = buffer[i];
			return true;
		}

		private int Wrap(int index)
		{
			return ((index % data.Length) + data.Length) % data.Length;
		}
	}
}
