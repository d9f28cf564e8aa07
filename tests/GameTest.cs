using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scene on a save folder of its own, started as the example starts
/// it, and unloads it after.
/// </summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// All that the scripts print in this run of the tests.
	/// </summary>
	protected static readonly StringWriter output = new StringWriter();
	readonly string save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
	readonly int from;

	static GameTest()
	{
		Console.SetOut(output);
	}

	protected GameTest()
	{
		Application.persistentDataPath = save;
		from = output.ToString().Length;
		UnityEngine.Random.InitState(1);
		Start();
	}

	/// <summary>
	/// What the scripts printed in this test.
	/// </summary>
	protected string Log { get { return output.ToString().Substring(from); } }

	public void Dispose()
	{
		Engine.Unload();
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

	/// <summary>
	/// Presses the mouse at one height and releases it at another, a frame each.
	/// </summary>
	protected static void Swipe(float fromY, float toY)
	{
		Input.SetMouse("down", 360, fromY);
		Frames(1);
		Input.SetMouse("up", 360, toY);
		Frames(1);
	}

	/// <summary>
	/// Selects a shop item and buys it, as its button and the buy button do.
	/// </summary>
	protected static void Buy(int item)
	{
		Shop.ItemButtonClick(Obj("UI/ShopPanel/Items/" + item));
		Shop.purchaseClick();
	}

	protected static void Hit(GameObject a, GameObject b)
	{
		Engine.Trigger(a, b, true);
	}

	/// <summary>
	/// The active objects that the pool spawned from a prefab.
	/// </summary>
	protected static List<GameObject> Spawned(string prefab)
	{
		return Obj("enemypool").transform.Cast<Transform>().Select(t => t.gameObject)
			.Where(g => g.activeSelf && g.name == prefab + "(Clone)").ToList();
	}

	protected static GameObject Player { get { return GamedataManager.instance.playerinstance.gameObject; } }
	protected static ShopPanelController Shop { get { return Get<ShopPanelController>("UI/ShopPanel"); } }
	protected static GameController Game { get { return Get<GameController>("Camera"); } }
	protected static GamedataManager Data { get { return GamedataManager.instance; } }
	protected static GameDataEditor.GDEUserData User { get { return GamedataManager.instance.getUserData(); } }
}
