// Stand-in for the Unity engine (UnityEngine.Microphone): one microphone, unless the host takes it
// away, that records a generated 440 Hz tone into its clip as Time advances.
using System;

namespace UnityEngine
{
	public static class Microphone
	{
		/// <summary>Host setting: whether the machine has a microphone.</summary>
		public static bool Present = true;

		private static Action recording;

		public static string[] devices
		{
			get { return Present ? new[] { "Built-in Microphone" } : new string[0]; }
		}

		/// <summary>Zero and zero: any frequency.</summary>
		public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq)
		{
			minFreq = 0;
			maxFreq = 0;
		}

		/// <summary>A clip of lengthSec seconds that fills from its start each frame; when it loops it goes on from the start.</summary>
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			End(deviceName);
			if (!Present)
			{
				Debug.LogError("Microphone.Start: no microphone");
				return null;
			}
			AudioClip clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
			if (clip == null) return null;
			float start = Time.time;
			int written = 0;
			recording = () =>
			{
				int upTo = (int)((Time.time - start) * frequency);
				if (!loop && upTo >= clip.samples)
				{
					upTo = clip.samples;
					End(deviceName);
				}
				if (upTo <= written) return;
				float[] tone = new float[upTo - written];
				for (int i = 0; i < tone.Length; i++)
					tone[i] = 0.5f * (float)Math.Sin(2 * Math.PI * 440 * (written + i) / frequency);
				clip.SetData(tone, written % clip.samples);
				written = upTo;
			};
			Host.frameTasks.Add(recording);
			return clip;
		}

		public static void End(string deviceName)
		{
			Host.frameTasks.Remove(recording);
			recording = null;
		}

		public static bool IsRecording(string deviceName)
		{
			return recording != null && Host.frameTasks.Contains(recording);
		}
	}
}
