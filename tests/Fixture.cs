using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine and data folder for each test; the player when a test needs the app.</summary>
public abstract class Fixture : IDisposable
{
	protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "tale-tests", Guid.NewGuid().ToString("N"));

	protected Fixture()
	{
		UnityEngine.Random.seed = 1;
		Host.Print = line => { };
		Host.DataFolder = DataFolder;
		Host.Reset();
	}

	/// <summary>A player booted to the home menu.</summary>
	protected Player Boot()
	{
		Player player = new Player(DataFolder);
		player.Boot();
		return player;
	}

	/// <summary>Runs frames for the given seconds.</summary>
	protected static void Wait(float seconds)
	{
		Host.Wait(seconds, Player.Frame);
	}

	/// <summary>No script may have thrown during the test.</summary>
	public void Dispose()
	{
		System.Exception[] errors = Host.Errors.ToArray();
		Host.Reset();
		if (Directory.Exists(DataFolder)) Directory.Delete(DataFolder, true);
		Assert.Empty(errors);
	}
}
