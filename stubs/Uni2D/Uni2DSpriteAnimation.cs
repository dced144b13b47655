// Stand-in for Uni2D (Uni2DSpriteAnimation): a sprite's clips, each a number of frames defined by the
// host; the playing clip steps through its frames at a fixed rate, round and round.
using System.Collections.Generic;
using UnityEngine;

public class Uni2DSpriteAnimation
{
	private const float FramesPerSecond = 12f;

	private List<KeyValuePair<string, int>> clips = new List<KeyValuePair<string, int>>();
	private bool playing;
	private float frameTime;

	/// <summary>The current clip: the first one added until another is played.</summary>
	public string Name { get; private set; }

	/// <summary>Frames of the current clip; a clip the host did not define has one.</summary>
	public int FrameCount { get; private set; } = 1;

	public int FrameIndex { get; set; }

	/// <summary>Host setup: a clip and its number of frames.</summary>
	public void AddClip(string name, int frameCount)
	{
		clips.Add(new KeyValuePair<string, int>(name, frameCount));
		if (clips.Count == 1 && Name == null) Select(name, frameCount);
	}

	/// <summary>Goes on with the current clip from where it was paused.</summary>
	public void Play()
	{
		playing = true;
	}

	public void Play(string clipName)
	{
		int frames = 1;
		foreach (KeyValuePair<string, int> clip in clips)
			if (clip.Key == clipName) frames = clip.Value;
		Start(clipName, frames);
	}

	/// <summary>Plays the clip by its place in the host's list.</summary>
	public void Play(int clipIndex)
	{
		if (clipIndex >= 0 && clipIndex < clips.Count) Start(clips[clipIndex].Key, clips[clipIndex].Value);
		else Start(null, 1);
	}

	public void Pause()
	{
		playing = false;
	}

	public void Stop(bool resetToFirstFrame)
	{
		playing = false;
		if (resetToFirstFrame) FrameIndex = 0;
	}

	private void Select(string clipName, int frames)
	{
		Name = clipName;
		FrameCount = frames;
		FrameIndex = 0;
		frameTime = 0f;
	}

	private void Start(string clipName, int frames)
	{
		Select(clipName, frames);
		playing = true;
	}

	internal void Advance(float deltaTime)
	{
		if (!playing) return;
		frameTime += deltaTime;
		while (frameTime >= 1f / FramesPerSecond - 1e-5f)
		{
			frameTime -= 1f / FramesPerSecond;
			FrameIndex = (FrameIndex + 1) % FrameCount;
		}
	}

	internal Uni2DSpriteAnimation Copy()
	{
		Uni2DSpriteAnimation copy = (Uni2DSpriteAnimation)MemberwiseClone();
		copy.clips = new List<KeyValuePair<string, int>>(clips);
		return copy;
	}
}
