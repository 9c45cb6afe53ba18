/*
 * Tests cover the tackled countdown, the retry paths and the restarted level. The Tackled helper
 * sets the level, loads the menu, slows time and activates TackledCanvas directly. Tests then run
 * frames through Host and check the counter text, the beep sound and the retry flags. A successful
 * retry loads level 1, which the last tests enter with flags preset as a rewarded video leaves
 * them.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The tackled countdown, the rewarded retry, the restarted level and back to the menu.</summary>
public class TackledRetryTests : Play
{
	static void Tackled(float level)
	{
		AppSettings.Level = level;
		Menu(0.1f);
		// Time is slowed before the canvas is activated, so the tests can see the canvas set
		// timeScale back to 1.
		Time.timeScale = 0.3f;
		Find("TackledCanvas").SetActive(true);
	}

	[Fact]
	public void AnOpponentWalkingIntoThePlayerTacklesHim()
	{
		StartRun();
		// The tackle hides the player and moves Fight to the player's position. About one second
		// lowers the counter from 10 to 9.
		GameScene.Tackle();
		Assert.False(Player.activeSelf);
		Assert.Equal(Player.transform.position, Find("Fight").transform.position);
		Assert.True(Find("TackledCanvas").activeSelf);
		Host.Run(1.05f);
		Assert.Equal("9", Get<Text>("TackledCounter").text);
	}

	[Fact]
	public void TheCountdownBeepsHigherEachSecond()
	{
		Tackled(0);
		AudioSource beep = Get<AudioSource>("Countdown");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Host.Plays(Get<AudioSource>("Whistle")));
		Assert.False(Find("RetryError").activeSelf);
		// The first frame shows 10 at pitch 1.1, and each second adds 0.1, so 9 plays at 1.2.
		Host.Step();
		Assert.Equal("10", Get<Text>("TackledCounter").text);
		Assert.Equal(1.1f, beep.pitch, 3);
		Host.Run(1.05f);
		Assert.Equal("9", Get<Text>("TackledCounter").text);
		Assert.Equal(1.2f, beep.pitch, 3);
		// The beep volume is 0 while IsAdPlaying is set. The test expects 1 again once it clears,
		// even with IsSoundEnabled off.
		AppSettings.IsAdPlaying = true;
		Host.Step();
		Assert.Equal(0, beep.volume);
		AppSettings.IsAdPlaying = false;
		AppSettings.IsSoundEnabled = false;
		Host.Step();
		Assert.Equal(1, beep.volume);
		Host.Run(1f);
		Assert.Equal(2, Host.Plays(beep));
		Assert.False(AppSettings.IsGameOver);
	}

	[Fact]
	public void TheRetryIsFreeAtLevelZeroAndAVideoAfter()
	{
		Tackled(0);
		Assert.True(Find("RetryFree").activeSelf);
		Assert.False(Find("RetryAd").activeSelf);
		Tackled(2);
		Assert.False(Find("RetryFree").activeSelf);
		Assert.True(Find("RetryAd").activeSelf);
	}

	[Fact]
	public void ARetryOrAShowingErrorHoldsTheGameOverBack()
	{
		// Eleven seconds is longer than the countdown from 10. A clicked retry, or a RetryError on
		// screen, still stops the game-over from appearing.
		Tackled(1);
		Get<TackledCounterUpdateScript>("TackledCounter").retryClicked = true;
		Host.Run(11f);
		Assert.False(AppSettings.IsGameOver || Find("GameOverCamera").activeSelf);
		Tackled(1);
		Find("RetryError").SetActive(true);
		Host.Run(11f);
		Assert.False(AppSettings.IsGameOver || Find("GameOverCamera").activeSelf);
	}

	[Fact]
	public void TheRewardedVideoRetryLoadsTheRestartedLevel()
	{
		Tackled(2);
		// Sound is turned off while WasSoundEnabled is set, and time is stopped. The ad retry has
		// to restore both and count one retry before the next frame loads level 1 as a restarted
		// level.
		AppSettings.WasSoundEnabled = true;
		AppSettings.IsSoundEnabled = false;
		Host.Step();
		Time.timeScale = 0;
		Get<TackleRetryButton2>("RetryButtons").RetryAdButton();
		Assert.True(AppSettings.WatchedRewardedVideo && AppSettings.IsSoundEnabled);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, ObscuredPrefs.GetInt("retries_this_session"));
		Assert.True(Get<TackledCounterUpdateScript>("TackledCounter").retryClicked);
		Host.Step();
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(AppSettings.IsLevelRestarted);
	}

	[Fact]
	public void TheFreeRetryLoadsTheRestartedLevel()
	{
		// The free retry takes two frames to load level 1, which starts with the camera at y 62.9.
		StartRun();
		GameScene.Tackle();
		Assert.False(Find("RetryAd").activeSelf);
		Get<TackleRetryButton2>("RetryButtons").RetryFreeButton();
		Assert.Equal(1, ObscuredPrefs.GetInt("retries_this_session"));
		Assert.True(Get<TackledCounterUpdateScript>("TackledCounter").retryClicked);
		Host.Run(2 / 60f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(62.9f, Camera.main.transform.position.y, 3);
	}

	[Fact]
	public void WithoutNetworkOrVideoTheRetryShowsTheError()
	{
		Tackled(2);
		// Offline, the ad retry shows a toast and the error and counts no retry. With no video
		// fill it shows a different toast and stays on level 0.
		Host.SetReachability(NetworkReachability.NotReachable);
		TackleRetryButton2 retry = Get<TackleRetryButton2>("RetryButtons");
		retry.RetryAdButton();
		Assert.True(Logged("Toast: Please check your network connection and try again"));
		Assert.True(Find("RetryError").activeSelf);
		Assert.Equal(0, ObscuredPrefs.GetInt("retries_this_session"));
		retry.HideError();
		Assert.False(Find("RetryError").activeSelf);
		Host.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
		Host.SetVideoFill(false);
		retry.RetryAdButton();
		Assert.True(Logged("Toast: Video Not Available"));
		Host.Step();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TheRestartedLevelFadesInStartsByItselfAndBlinks()
	{
		// These flags match what a rewarded ad retry leaves behind before level 1 loads.
		AppSettings.Level = 1;
		AppSettings.WasSoundEnabled = true;
		AppSettings.IsSoundEnabled = false;
		AppSettings.WatchedRewardedVideo = true;
		Host.LoadLevel(1);
		Assert.True(AppSettings.IsLevelRestarted);
		// A pooled opponent is placed at y 8 to show that it is held in place until the run
		// starts.
		GameObject opponent = EnemyPoolerScript.current.GetPooledObject(0);
		opponent.transform.position = new Vector3(0, 8, -1);
		opponent.SetActive(true);
		// The first frame clears the retry flags, restores sound and places the camera at y 5.185,
		// below the start zone.
		Host.Step();
		Assert.False(AppSettings.WatchedRewardedVideo || AppSettings.WasSoundEnabled);
		Assert.True(AppSettings.IsSoundEnabled && Get<SpriteFont>("UICameraCounter").enabled);
		Assert.Equal(5.185f, Camera.main.transform.position.y, 3);
		Assert.Equal(new[] { "RunGameRetry" }, Fired(Find("Main Camera")));
		Assert.True(Camera.main.WorldToScreenPoint(GameScene.StartZone).y < 0);
		Host.Run(1.8f);
		Assert.False(Player.GetComponent<Animator>().enabled);
		Assert.True(Get<SpriteRenderer>("StartInGameFadeIn").color.a > 0.9f);
		Assert.Equal(8, opponent.transform.position.y);
		// Within 120 frames the player's alpha reaches both 1 and 0, which shows it blinks.
		bool shown = false, hidden = false;
		for (int i = 0; i < 120; i++)
		{
			Host.Step();
			shown |= Player.GetComponent<SpriteRenderer>().color.a == 1;
			hidden |= Player.GetComponent<SpriteRenderer>().color.a == 0;
		}
		Assert.True(shown && hidden);
		Assert.True(opponent.transform.position.y < 8);
		Assert.Equal(1, Host.Plays(Get<AudioSource>("Trumpet")));
		Assert.True(AppSettings.IsGameStarted && Player.GetComponent<Animator>().enabled);
		Assert.Contains("StartRun", Fired(Player));
		Assert.True(Get<SpriteRenderer>("StartInGameFadeIn").color.a < 0.2f);
		// Child 2's collider stays off 0.3 s after the start and turns on after 0.5 s more.
		Host.Run(0.3f);
		Assert.Equal(1, Player.GetComponent<SpriteRenderer>().color.a);
		Assert.False(Player.transform.GetChild(2).GetComponent<CircleCollider2D>().enabled);
		Host.Run(0.5f);
		Assert.True(Player.transform.GetChild(2).GetComponent<CircleCollider2D>().enabled);
	}

	[Fact]
	public void AfterGameOverTheMenuRestartsTheGameOrGoesToTheShop()
	{
		Menu(0.1f);
		AppSettings.IsGameStarted = AppSettings.IsGameOver = true;
		AppSettings.Level = 4;
		GameObject oldMenu = Find("MainMenuCanvas");
		// After one frame the old canvas compares equal to null, because Unity treats destroyed
		// objects as null. The flags and the level are reset, and the new menu canvas is active
		// one frame later.
		Get<MenuManagerScript>("MenuManager").ShowMainMenu();
		Host.Step();
		Assert.True(oldMenu == null);
		Assert.False(AppSettings.IsGameOver || AppSettings.IsGameStarted);
		Assert.Equal(0, AppSettings.Level);
		Host.Step();
		Assert.True(Find("MainMenuCanvas").activeSelf && MenuManagerScript.IsMainMenu);

		Get<MenuManagerScript>("MenuManager").GameOverToSkin();
		Host.Run(0.1f);
		Assert.True(Find("SkinCanvas").activeSelf && AppSettings.IsInShop);
		Assert.False(Find("MainMenuCanvas").activeSelf);
	}
}
