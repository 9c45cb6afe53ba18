// The start: loads level 0 and plays the game's loop as a player would, printing the log and the state.
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static void State(string when)
	{
		GameObject player = AppSettings.PlayerObject;
		GameObject[] opponents = GameScene.ActiveOpponents();
		// Min throws on an empty sequence, so the nearest distance is added only when at least one
		// opponent is active.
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

		// A single step's touch on StartZone, followed by a release, is the tap that starts a run.
		Host.TouchWorld(GameScene.StartZone);
		Host.Step();
		Host.Release();
		Host.Run(0.5f);
		Console.WriteLine("== run started " + AppSettings.IsGameStarted + ", camera " + string.Join(" ", Host.Fired(Camera.main.GetComponent<Animator>()))
			+ ", player " + string.Join(" ", Host.Fired(AppSettings.PlayerObject.GetComponent<Animator>()).Skip(Host.Fired(AppSettings.PlayerObject.GetComponent<Animator>()).Count - 1))
			+ ", control " + ScriptManager.playerController.enabled);

		Console.WriteLine("== running up the pitch to the try zone");
		GameScene.ScoreTry();
		State("try scored");
		// Waits past the 0.25 s delay of PlayerHitScript's NextTry, which returns the player to
		// the spawner and clears IsTouchdown.
		Host.Run(0.6f);
		State("next try, second wave");

		Console.WriteLine("== steering toward (0, 5) and holding");
		GameScene.Tackle();
		Console.WriteLine("== tackled: player active " + AppSettings.PlayerObject.activeSelf + ", fight at " + GameScene.Find("Fight").transform.position
			+ ", tackled screen " + GameScene.Find("TackledCanvas").activeSelf + ", retry free " + GameScene.Find("RetryFree").activeSelf);
		// Eleven one-second runs, printing the tackled counter's text after each, so its countdown
		// shows second by second.
		for (int s = 0; s < 11; s++)
		{
			Host.Run(1f);
			Console.Write(GameScene.Get<Text>("TackledCounter").text + " ");
		}
		Console.WriteLine();
		Console.WriteLine("== game over " + AppSettings.IsGameOver + ", game-over screen " + GameScene.Find("GameOverCanvas").activeSelf
			+ ", games to rate " + ObscuredPrefs.GetInt("gamesToRate") + ", total " + ObscuredPrefs.GetInt("total") + ", best " + ObscuredPrefs.GetInt("best"));

		Console.WriteLine("== play again");
		// The line after this prints the loaded level, which shows whether returning to the menu
		// reloaded the scene.
		MenuManagerScript.instance.ShowMainMenu();
		Host.Run(0.5f);
		Console.WriteLine("== level " + Application.loadedLevel + ", main menu " + MenuManagerScript.IsMainMenu + ", game over " + AppSettings.IsGameOver + ", tries " + AppSettings.Level);
		return 0;
	}
}
