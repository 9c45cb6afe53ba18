/*
 * Plays the menu and the run through the test host and checks steering, opponent waves, chasing
 * and jumping, collision layers, the try counter and pause. Most tests start from Menu or
 * StartRun, then step or run time. They compare positions, triggers recorded by Fired, sound plays
 * and component flags against values worked out by hand, such as Factor for steering or a level's
 * Setup grid for waves.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu, the run, opponents, the try counter and pause.</summary>
public class MenuRunTests : Play
{
	[Fact]
	public void MainMenuShowsOnLoadThenTheHandTheLogoAndControlOff()
	{
		Host.LoadLevel(0);
		Host.Step();
		// Right after load the tutorial is up, the hand hidden, the logo at zero scale and control
		// on. By 1.1 s the hand and the full-size logo show, control is off and the background has
		// scrolled.
		Assert.True(Find("Tutorial").activeSelf && MenuManagerScript.IsMainMenu);
		Assert.False(Find("GameOverCanvas").activeSelf || Find("SkinCanvas").activeSelf);
		Assert.False(Find("Loading").activeSelf);
		Assert.True(Find("HoldToPlay").activeSelf);
		Assert.False(Find("TutorialHand").activeSelf);
		Assert.Equal(Vector3.zero, Find("Logo").transform.localScale);
		Assert.True(ScriptManager.playerController.enabled);
		Vector2 offset = Get<Renderer>("MenuBackground").material.mainTextureOffset;
		Host.Run(1.1f);
		Assert.True(Find("TutorialHand").activeSelf);
		Assert.Equal(Vector3.one, Find("Logo").transform.localScale);
		Assert.False(ScriptManager.playerController.enabled);
		Assert.NotEqual(offset, Get<Renderer>("MenuBackground").material.mainTextureOffset);
	}

	[Fact]
	public void IdleTriggersFireEveryTwoToFourSecondsAllSixUntilTheRun()
	{
		Menu(0.1f);
		Host.Run(200);
		string[] fired = Fired(Player).ToArray();
		// Over 200 s, a trigger every 2 to 4 s gives 50 to 100 firings, and the upper bound allows
		// one extra.
		Assert.InRange(fired.Length, 50, 101);
		foreach (string t in new[] { "PushRight", "PushLeft", "SpinRight", "SpinLeft", "HitRight", "HitLeft" })
			Assert.Contains(t, fired);
		AppSettings.IsGameStarted = true;
		// 4.1 s is past a 4 s gap, so no new trigger shows that the idle ones stopped once the run
		// began.
		Host.Run(4.1f);
		Assert.Equal(fired.Length, Fired(Player).Count);
	}

	[Fact]
	public void ATapInTheStartZoneStartsTheRunOnce()
	{
		StartRun();
		Assert.True(AppSettings.IsGameStarted);
		// Starting plays Crowd once and CrowdAction twice, and fires one trigger each on the
		// camera and the menu.
		Assert.Equal(1, Host.Plays(Get<AudioSource>("Crowd")));
		Assert.Equal(2, Host.Plays(Get<AudioSource>("CrowdAction")));
		Assert.Equal(new[] { "RunGame" }, Fired(Find("Main Camera")));
		Assert.Equal(new[] { "HideMainMenu" }, Fired(Find("MainMenuCanvas")));
		Assert.Equal("StartRun", Fired(Player).Last());
		Host.Run(0.1f);
		Assert.False(ScriptManager.playerController.enabled);
		Host.Run(0.1f);
		Assert.True(ScriptManager.playerController.enabled);
		Tap(GameScene.StartZone);
		Assert.Single(Fired(Player), t => t == "StartRun");
	}

	[Fact]
	public void TheStartZoneHasEdgesASafetyTimeAndWaitsForPopUps()
	{
		Menu(2.8f);
		// A tap at 2.8 s into the menu does nothing; after 0.3 s more, a tap inside the zone can
		// start the run.
		Tap(GameScene.StartZone);
		Assert.False(AppSettings.IsGameStarted);
		Host.Run(0.3f);
		// 2.05 to the right or down misses the zone, and 1.95 on both axes hits it, so its edge
		// lies between them.
		Tap(GameScene.StartZone + new Vector2(2.05f, 0));
		Tap(GameScene.StartZone + new Vector2(0, -2.05f));
		AppSettings.IsInGift = true;
		Tap(GameScene.StartZone);
		AppSettings.IsInGift = false;
		AppSettings.IsInSocialPopUp = true;
		Tap(GameScene.StartZone);
		AppSettings.IsInSocialPopUp = false;
		Assert.False(AppSettings.IsGameStarted);
		Tap(GameScene.StartZone + new Vector2(1.95f, 1.95f));
		Assert.True(AppSettings.IsGameStarted);

		GameScene.Reset();
		Menu(0.1f);
		Host.PressKey(KeyCode.Space);
		Host.Step();
		Assert.True(AppSettings.IsGameStarted);
	}

	/// <summary>
	/// Fraction of the way moved per frame, from the touch-to-player distance. For a touch at (1,
	/// -5.5) and a player at (0, -4), the distance is 1.80, giving (6 - 0.90) / 60 ≈ 0.085. Farther
	/// touches give smaller fractions.
	/// </summary>
	static float Factor(Vector2 touch, Vector3 player) { return (6 - Vector2.Distance(touch, player) * 0.5f) / 60f; }

	[Fact]
	public void SteeringMovesTowardTheLiftedTouchSlowerWhenFarAndTilts()
	{
		StartRun();
		Host.Run(0.3f);
		Vector3 start = Player.transform.position;
		Host.TouchWorld(new Vector2(1, -5.5f));
		Host.Step();
		// x ends at the touch's x times the factor (1 × ≈0.085 here) while y stays at -4.
		Assert.Equal(Factor(new Vector2(1, -5.5f), start), Player.transform.position.x, 4);
		Assert.Equal(-4, Player.transform.position.y, 4);
		Player.transform.position = start;
		Host.TouchWorld(new Vector2(4, -5.5f));
		Host.Step();
		Assert.Equal(4 * Factor(new Vector2(4, -5.5f), start), Player.transform.position.x, 4);
		Assert.True(Factor(new Vector2(4, -5.5f), start) < Factor(new Vector2(1, -5.5f), start));
		// The touch at x 4 tilts the player to 345 degrees, that is -15.
		Assert.Equal(345, Player.transform.eulerAngles.z, 2);
		ScriptManager.TurnOffControl();
		Vector3 held = Player.transform.position;
		Host.Step();
		Assert.Equal(held, Player.transform.position);
	}

	[Fact]
	public void SteeringTakesFarTouchesAtSevenAndFlattensTheTiltAtTheSides()
	{
		StartRun();
		Host.Run(0.3f);
		Vector3 start = Player.transform.position;
		Host.TouchWorld(new Vector2(-9, -5.5f));
		Host.Step();
		// A touch at x -9 moves the player as if it were at -7, while the factor still uses the
		// distance to -9.
		Assert.Equal(-7 * Factor(new Vector2(-9, -5.5f), start), Player.transform.position.x, 4);
		Player.transform.position = new Vector3(7.2f, -4, -1);
		Host.TouchWorld(new Vector2(6, -4));
		Host.Step();
		Assert.Equal(0, Player.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void AWaveComesHalfASecondAfterTheStartFromOneLaneOnTheGrid()
	{
		AppSettings.Level = 2;
		Host.LoadLevel(0);
		Host.Run(0.45f);
		// No opponents appear in the first 0.45 s; the loop then steps until the first wave shows.
		Assert.Empty(GameScene.ActiveOpponents());
		while (GameScene.ActiveOpponents().Length == 0) Host.Step();
		GameObject[] wave = GameScene.ActiveOpponents();
		Setup s = LevelList.List[2].Enemies[0];
		Assert.Equal(s.es + s.eb, wave.Length);
		Assert.Equal(s.eb, wave.Count(o => o.name.StartsWith("Big")));
		// TrimEnd strips any trailing characters from the set (, C, l, o, n, e and ), not the
		// exact suffix. No digit is in that set, so the final lane digit survives.
		char lane = wave[0].name.TrimEnd("(Clone)".ToCharArray()).Last();
		Assert.Contains(lane, "0246");
		foreach (GameObject o in wave)
		{
			Assert.Equal(lane, o.name.TrimEnd("(Clone)".ToCharArray()).Last());
			// Positions lie on a 2-unit grid: column (x + 7) / 2 and row (y - 12) / 2, within w1
			// to w2 - 1 and h1 to h2 - 1. Column 3, for example, is x -1.
			Assert.InRange((o.transform.position.x + 7) / 2, s.w1, s.w2 - 1);
			Assert.InRange((o.transform.position.y - 12) / 2, s.h1, s.h2 - 1);
		}
		OpponentSpawnScript.GetInstance().Spawn();
		Host.Run(0.55f);
		Assert.Equal(wave.Length + LevelList.List[3].Enemies.Sum(e => e.es + e.eb), GameScene.ActiveOpponents().Length);
	}

	[Fact]
	public void ATryScoredInPlayCountsAndBringsTheNextWave()
	{
		StartRun();
		GameScene.ScoreTry();
		int before = GameScene.ActiveOpponents().Length;
		Host.Run(0.55f);
		Assert.Equal("1", Get<SpriteFont>("UICameraCounter").text);
		Assert.Equal(before + 3, GameScene.ActiveOpponents().Length);
		Assert.False(AppSettings.IsTouchdown);
		Assert.Equal(Find("PlayerSpawner").transform.position, Player.transform.position);
	}

	static GameObject Opponent(bool big, float x, float y)
	{
		GameObject o = (big ? EnemyBigPoolerScript.current : EnemyPoolerScript.current).GetPooledObject(0);
		o.transform.position = new Vector3(x, y, -1);
		o.transform.rotation = Quaternion.identity;
		o.SetActive(true);
		return o;
	}

	[Fact]
	public void OpponentsChaseWithinRangeAndLeaveAfterATouchdownOrATackle()
	{
		Menu(0.1f);
		GameObject near = Opponent(false, 5, 10), far = Opponent(false, -5, 30);
		Host.Run(0.5f);
		Vector3 p = Player.transform.position, n = near.transform.position;
		// The near opponent has moved toward the player, while the far one at y 30 is out of range
		// and stays put.
		Assert.True(Vector3.Distance(n, p) < Vector3.Distance(new Vector3(5, 10, -1), p));
		Assert.Equal(new Vector3(-5, 30, -1), far.transform.position);
		// Expected facing is the direction to the player plus 90, kept within 0 to 360. A player
		// straight below gives -90 + 90 = 0.
		float angle = (Mathf.Atan2(p.y - n.y, p.x - n.x) * Mathf.Rad2Deg + 90 + 360) % 360;
		Assert.Equal(angle, near.transform.eulerAngles.z, 0);

		AppSettings.IsTouchdown = true;
		GameObject behind = Opponent(false, 0, -6);
		Host.Run(0.1f);
		Assert.False(behind.activeSelf);
		Assert.True(near.activeSelf);

		AppSettings.IsTouchdown = false;
		Player.SetActive(false);
		GameObject runner = Opponent(true, 0, 3);
		Host.Run(0.1f);
		// With the player gone, a big opponent moves down, jumps near Fight and leaves between
		// 0.35 and 0.45 s after that.
		Assert.True(runner.transform.position.y < 3);
		while (!Fired(runner).Contains("Jump")) Host.Step();
		Assert.True(Vector3.Distance(runner.transform.position, Find("Fight").transform.position) < 5);
		Host.Run(0.35f);
		Assert.True(runner.activeSelf);
		Host.Run(0.1f);
		Assert.False(runner.activeSelf);
	}

	/// <summary>
	/// Sends 190 trigger entries from the player's third child collider to the opponent's second
	/// child, then counts the Jump triggers.
	/// </summary>
	static int Jumps(bool big)
	{
		GameObject o = Opponent(big, 0, 40);
		Host.Step();
		Collider2D hit = Player.transform.GetChild(2).GetComponent<Collider2D>();
		for (int i = 0; i < 190; i++) o.transform.GetChild(1).gameObject.SendMessage("OnTriggerEnter2D", hit);
		Host.Step();
		return Fired(o).Count(t => t == "Jump");
	}

	[Fact]
	public void APlayerContactMakesOpponentsJumpAndLeave()
	{
		Menu(0.1f);
		GameObject o = Opponent(true, 0, 40);
		Host.Step();
		o.transform.GetChild(1).gameObject.SendMessage("OnTriggerEnter2D", o.transform.GetChild(1).GetComponent<Collider2D>());
		Host.Run(0.1f);
		Assert.Empty(Fired(o));
		o.transform.GetChild(1).GetComponent<OpponentJumpScript>().Jump();
		Assert.False(o.transform.GetChild(0).gameObject.activeSelf);
		float y = o.transform.position.y;
		Host.Step();
		// The first step after Jump moves the opponent down by 2.5 × 1.5 / 60 = 0.0625.
		Assert.Equal(y - 2.5f * 1.5f / 60f, o.transform.position.y, 4);
		Host.Run(0.6f);
		y = o.transform.position.y;
		Host.Run(0.5f);
		// The fall has stopped by 0.6 s; the opponent is still active about 1.1 s after the jump
		// and gone by about 1.55 s.
		Assert.Equal(y, o.transform.position.y);
		Assert.True(o.activeSelf);
		Host.Run(0.45f);
		Assert.False(o.activeSelf);
	}

	[Fact]
	public void BigOpponentsJumpFourteenTimesInNineteenAndSmallOnesFour()
	{
		Menu(0.1f);
		// The ranges sit around 190 × 14 / 19 = 140 and 190 × 4 / 19 = 40.
		Assert.InRange(Jumps(true), 115, 165);
		Assert.InRange(Jumps(false), 22, 60);
	}

	[Fact]
	public void IgnoreCollisionScriptIgnoresItsTenLayerPairs()
	{
		// Before the level loads, layers 8 and 9 still collide. After it, the ten listed pairs are
		// ignored while 8 and 10 are not.
		Assert.False(Physics2D.GetIgnoreLayerCollision(8, 9));
		Menu(0.1f);
		int[,] pairs = { { 0, 10 }, { 8, 9 }, { 9, 10 }, { 8, 11 }, { 8, 12 }, { 9, 11 }, { 9, 12 }, { 10, 11 }, { 11, 12 }, { 10, 14 } };
		for (int i = 0; i < 10; i++) Assert.True(Physics2D.GetIgnoreLayerCollision(pairs[i, 0], pairs[i, 1]));
		Assert.False(Physics2D.GetIgnoreLayerCollision(8, 10));
	}

	[Fact]
	public void TheTryCounterShowsLevelMovesItsBarAndGoesAtGameOver()
	{
		Host.LoadLevel(0);
		Find("Main Camera").transform.position = new Vector3(0, 25, -10);
		Host.Run(0.1f);
		SpriteFont counter = Get<SpriteFont>("UICameraCounter");
		RectTransform bar = (RectTransform)Find("PauseBar").transform;
		AppSettings.Level = 3;
		Host.Step();
		Assert.Equal("3", counter.text);
		Assert.False(counter.enabled);
		// The counter stays hidden until the run starts. The bar sits at x 0 for level 3, -55 for
		// level 12 and -135 for level 123.
		Assert.Equal(new Vector2(0, -80), bar.anchoredPosition);
		AppSettings.IsGameStarted = true;
		AppSettings.Level = 12;
		Host.Step();
		Assert.True(counter.enabled);
		Assert.Equal(new Vector2(-55, -80), bar.anchoredPosition);
		AppSettings.Level = 123;
		Host.Step();
		Assert.Equal(new Vector2(-135, -80), bar.anchoredPosition);

		Assert.Equal(0, Host.Plays(Get<AudioSource>("CrowdAction")));
		Find("Main Camera").transform.position = new Vector3(0, 23, -10);
		Host.Run(0.5f);
		Assert.Equal(1, Host.Plays(Get<AudioSource>("CrowdAction")));

		Assert.True(Find("Score").activeSelf);
		AppSettings.IsGameOver = true;
		Host.Step();
		Host.Step();
		Assert.False(Find("UICameraCounter").activeSelf);
		Assert.False(Find("Score").activeSelf);
	}

	[Fact]
	public void PauseDrainsFourTimesAsFastAsItRefillsThenFadesTheOverlay()
	{
		Menu(0.1f);
		PauseTimerScript pause = PauseTimerScript.GetInstance();
		Image bar = Get<Image>("PauseBar");
		Transform counter = Find("PauseCounter").transform;
		Assert.False(pause.IsPauseBlocked);
		Host.Run(1f);
		Assert.True(pause.IsPauseBlocked);
		pause.StartPause();
		Assert.True(pause.IsPaused);
		int drain = 0, refill = 0;
		while (bar.fillAmount > 0) { Host.Step(); drain++; }
		// When the bar is empty the counter is at scale 1.3, and one more step ends the pause.
		Assert.Equal(1.3f, counter.localScale.x, 3);
		Host.Step();
		Assert.False(pause.IsPaused);
		float alpha = Get<SpriteRenderer>("Fade").color.a;
		while (bar.fillAmount < 1) { Host.Step(); refill++; }
		// Refilling takes about four times as many steps as draining. The counter returns to 1 and
		// the fade drops below half its alpha.
		Assert.InRange(refill / (float)drain, 3.5f, 4.5f);
		Assert.Equal(1f, counter.localScale.x);
		Assert.True(Get<SpriteRenderer>("Fade").color.a < alpha / 2);
	}

	[Fact]
	public void NoPauseAfterGameOver()
	{
		Menu(0.1f);
		AppSettings.IsGameOver = true;
		PauseTimerScript.GetInstance().StartPause();
		Host.Run(0.5f);
		Assert.False(PauseTimerScript.GetInstance().IsPaused);
		Assert.Equal(1f, Get<Image>("PauseBar").fillAmount);
	}
}
