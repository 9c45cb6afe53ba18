// The start: loads level 0 and plays a short session as a player would, printing the log and the state.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static HashSet<GameObject> touching = new HashSet<GameObject>();

	/// <summary>The physics' part: an opponent's trigger that reaches the player's collider is told so, once.</summary>
	static void RunWithContacts(float seconds)
	{
		Collider2D hit = AppSettings.PlayerObject.transform.GetChild(2).GetComponent<Collider2D>();
		for (int i = 0; i < seconds * 60; i++)
		{
			Host.Step();
			foreach (GameObject o in GameScene.ActiveOpponents())
				if (Vector3.Distance(o.transform.position, hit.transform.position) < 1.2f && touching.Add(o))
				{
					Console.WriteLine("== contact: " + o.name);
					o.transform.GetChild(1).gameObject.SendMessage("OnTriggerEnter2D", hit);
				}
		}
	}

	static void State(string when)
	{
		GameObject player = AppSettings.PlayerObject;
		GameObject[] opponents = GameScene.ActiveOpponents();
		string nearest = opponents.Length == 0 ? "" : " (nearest at " + opponents.Min(o => Vector3.Distance(o.transform.position, player.transform.position)).ToString("F1") + ")";
		Console.WriteLine("== " + when + ": player at " + player.transform.position + ", opponents active " + opponents.Length + nearest
			+ ", counter \"" + GameScene.Get<SpriteFont>("UICameraCounter").text + "\", pause bar " + GameScene.Get<Image>("PauseBar").fillAmount.ToString("F2"));
	}

	public static int Main()
	{
		GameScene.Reset();
		Host.LoadLevel(0);
		Host.Run(3.5f);
		Console.WriteLine("== menu: main menu " + MenuManagerScript.IsMainMenu + ", hold to play " + GameScene.Find("HoldToPlay").activeSelf
			+ ", tutorial hand " + GameScene.Find("TutorialHand").activeSelf + ", player idle triggers " + string.Join(" ", Host.Fired(AppSettings.PlayerObject.GetComponent<Animator>())));
		State("menu");

		Host.TouchWorld(GameScene.StartZone);
		Host.Step();
		Host.Release();
		Host.Run(0.5f);
		Console.WriteLine("== run started " + AppSettings.IsGameStarted + ", camera " + string.Join(" ", Host.Fired(Camera.main.GetComponent<Animator>()))
			+ ", player " + string.Join(" ", Host.Fired(AppSettings.PlayerObject.GetComponent<Animator>()).Skip(Host.Fired(AppSettings.PlayerObject.GetComponent<Animator>()).Count - 1))
			+ ", control " + ScriptManager.playerController.enabled);

		Vector2 target = new Vector2(3, 4);
		Console.WriteLine("== steering toward " + target);
		for (int s = 1; s <= 3; s++)
		{
			Host.TouchWorld(target);
			RunWithContacts(1f);
			State("steering " + s + " s");
		}
		Host.Release();

		PauseTimerScript.GetInstance().StartPause();
		Host.Run(0.6f);
		State("pausing");
		Host.Run(1f);
		State("pause over (paused " + PauseTimerScript.GetInstance().IsPaused + ")");
		Host.Run(5.5f);
		State("bar refilled");
		return 0;
	}
}
