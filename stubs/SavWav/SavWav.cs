// Stand-in for SavWav (SavWav): writes an AudioClip as a 16-bit PCM WAV file and reads one back;
// a bare file name goes under Application.persistentDataPath.
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class SavWav
{
	public static void Save(string filename, AudioClip clip)
	{
		// The name is used as given, with no ".wav" added, whereas SavWav's Save appends ".wav"
		// when the name lacks it; Save here also returns nothing rather than SavWav's bool.
		string path = FullPath(filename);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		float[] samples = new float[clip.samples * clip.channels];
		clip.GetData(samples, 0);
		using (BinaryWriter w = new BinaryWriter(File.Create(path)))
		{
			w.Write(Encoding.ASCII.GetBytes("RIFF"));
			w.Write(36 + samples.Length * 2);
			w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
			w.Write(16);
			w.Write((ushort)1);
			w.Write((ushort)clip.channels);
			w.Write(clip.frequency);
			w.Write(clip.frequency * clip.channels * 2);
			w.Write((ushort)(clip.channels * 2));
			w.Write((ushort)16);
			w.Write(Encoding.ASCII.GetBytes("data"));
			w.Write(samples.Length * 2);
			foreach (float s in samples)
				w.Write((short)Math.Round(Math.Clamp(s, -1f, 1f) * 32767f));
		}
	}

	/// <summary>The clip in a WAV file that Save wrote.</summary>
	public static AudioClip Load(string filename)
	{
		string path = FullPath(filename);
		using (BinaryReader r = new BinaryReader(File.OpenRead(path)))
		{
			r.ReadBytes(22);
			int channels = r.ReadUInt16();
			int frequency = r.ReadInt32();
			r.ReadBytes(12);
			float[] samples = new float[r.ReadInt32() / 2];
			for (int i = 0; i < samples.Length; i++)
				samples[i] = r.ReadInt16() / 32768f;
			AudioClip clip = AudioClip.Create(Path.GetFileNameWithoutExtension(path), samples.Length / channels, channels, frequency, false);
			clip.SetData(samples, 0);
			return clip;
		}
	}

	public static bool Exists(string filename)
	{
		return File.Exists(FullPath(filename));
	}

	public static void Delete(string filename)
	{
		File.Delete(FullPath(filename));
	}

	/// <summary>A copy of the clip without the leading and trailing samples at or below min.</summary>
	public static AudioClip TrimSilence(AudioClip clip, float min)
	{
		int channels = clip.channels;
		float[] samples = new float[clip.samples * channels];
		clip.GetData(samples, 0);
		int first = 0, last = clip.samples - 1;
		while (first <= last && Silent(samples, first, channels, min)) first++;
		while (last >= first && Silent(samples, last, channels, min)) last--;
		int length = last - first + 1;
		AudioClip trimmed = AudioClip.Create(clip.name, length, channels, clip.frequency, false);
		if (trimmed == null) return null;
		float[] kept = new float[length * channels];
		Array.Copy(samples, first * channels, kept, 0, kept.Length);
		trimmed.SetData(kept, 0);
		return trimmed;
	}

	private static bool Silent(float[] samples, int frame, int channels, float min)
	{
		for (int c = 0; c < channels; c++)
			if (Math.Abs(samples[frame * channels + c]) > min) return false;
		return true;
	}

	private static string FullPath(string filename)
	{
		return Path.Combine(Application.persistentDataPath, filename);
	}
}
