// Shared ground of the tests: a fresh engine, the host's scene table, and a user folder under a
// temporary folder, so that no test writes into the checkout.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string tempDir;

	protected GameTest()
	{
		Engine.Reset();
		// The same draws in each test, whatever ran before it.
		UnityEngine.Random.InitState(1);
		tempDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(tempDir);
		SystemUtil.userBaseDir = tempDir;
		Engine.persistentDataPath = Path.Combine(tempDir, "persistent");
		SceneTable.register();
	}

	/// <summary>Runs frames until the condition holds; fails after the given count.</summary>
	protected static void runUntil(Func<bool> condition, int frames = 2000)
	{
		Engine.Run(frames, condition);
		Assert.True(condition(), "condition not reached after " + frames + " frames");
	}

	public virtual void Dispose()
	{
		Engine.Reset();
		SystemUtil.userBaseDir = null;
		try { Directory.Delete(tempDir, true); } catch (IOException) { }
	}
}
