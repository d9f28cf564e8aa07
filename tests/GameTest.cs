using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scene on a save folder of its own, started as the example starts
/// it, and unloads it after.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Application.persistentDataPath = save;
		Console.SetOut(log);
		Start();
	}

	public void Dispose()
	{
		Engine.Unload();
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		if (Directory.Exists(save))
			Directory.Delete(save, true);
	}

	protected static void Start()
	{
		Scene.Build();
		Frames(1);
	}

	/// <summary>
	/// Unloads the scene and starts it again on the same save, as a new run of the game does.
	/// </summary>
	protected static void Restart()
	{
		Engine.Unload();
		Start();
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Step(Program.FrameTime);
	}

	protected static void Seconds(float seconds)
	{
		Frames((int)Math.Round(seconds / Program.FrameTime));
	}

	protected static GameObject Obj(string path)
	{
		return Program.Find(path);
	}

	protected static T Get<T>(string path)
	{
		return Program.Find(path).GetComponent<T>();
	}

	protected static GameController Game { get { return Get<GameController>("Camera"); } }
	protected static GamedataManager Data { get { return GamedataManager.instance; } }
	protected static GameDataEditor.GDEUserData User { get { return GamedataManager.instance.getUserData(); } }
}
