using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh state and plays the example's scenes.</summary>
public abstract class Play
{
	protected Play() { GameScene.Reset(); }

	protected static void Menu(float seconds = 0.2f)
	{
		Host.LoadLevel(0);
		Host.Run(seconds);
	}

	protected static GameObject Find(string name) { return GameScene.Find(name); }

	protected static T Get<T>(string name) { return GameScene.Get<T>(name); }

	protected static IList<string> Fired(GameObject go) { return Host.Fired(go.GetComponent<Animator>()); }

	protected static GameObject Player { get { return AppSettings.PlayerObject; } }

	protected static bool Logged(string text) { return Host.Log.Any(l => l.Contains(text)); }

	/// <summary>A tap in the menu's start zone after the safety time.</summary>
	protected static void StartRun()
	{
		Menu(3.1f);
		Tap(GameScene.StartZone);
	}

	protected static void Tap(Vector2 world)
	{
		Host.TouchWorld(world);
		Host.Step();
		Host.Release();
	}
}
