/*
 * Drives the game-over screen through the test host and checks what is shown and stored. Tests
 * reach the screen through GameOver or a played run. They advance time with Host.Step and
 * Host.Run, then read object state, ObscuredPrefs counters and the log, where opened addresses
 * appear as "OpenURL:" lines. Turning GameOverCanvas off and on reruns the screen's setup with
 * changed prefs or reachability.
 */
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game-over screen, sharing and the rate prompt.</summary>
public class GameOverTests : Play
{
	/// <summary>
	/// Turns GameOverCanvas on after Menu(0.1f) and steps one frame, so the canvas's setup has run
	/// before the caller uses it.
	/// </summary>
	static ShareFaceTweetRate GameOver()
	{
		Menu(0.1f);
		Find("GameOverCanvas").SetActive(true);
		Host.Step();
		return Get<ShareFaceTweetRate>("GameOverCanvas");
	}

	[Fact]
	public void ACountedDownTackleShowsTheGameOverScreenAndCountsTheGame()
	{
		// Both counters start one below the values asserted at the end. This single game takes
		// gamesToRate from 4 to 5, enough to show RatePopUp, and takes total from 5 to 6.
		ObscuredPrefs.SetInt("gamesToRate", 4);
		ObscuredPrefs.SetInt("total", 5);
		StartRun();
		GameScene.ScoreTry();
		GameScene.Tackle();
		Host.Run(11f);
		Assert.True(AppSettings.IsGameOver && Find("GameOverCamera").activeSelf && Find("GameOverCanvas").activeSelf);
		Assert.True(Find("RatePopUp").activeSelf);
		Assert.Equal(5, ObscuredPrefs.GetInt("gamesToRate"));
		Assert.Equal(6, ObscuredPrefs.GetInt("total"));
		Assert.Equal(1, ObscuredPrefs.GetInt("best"));
	}

	static Vector2 At(string name) { return ((RectTransform)Find(name).transform).anchoredPosition; }

	[Fact]
	public void TheGameOverScreenTweensInItsParts()
	{
		GameOver();
		// One frame after opening, the parts still sit off to the right at x 200 and 220 and
		// ScorePanel is near zero scale. After one second they are at x 0 and full scale.
		Assert.Equal(new Vector2(200, -39), At("CherryPick"));
		Assert.Equal(new Vector2(220, -200), At("RemoveAds"));
		Assert.True(Find("ScorePanel").transform.localScale.x < 0.01f);
		Assert.Equal("google", Get<Image>("LeaderboardButtonAndroid").sprite.name);
		Assert.False(Find("BuyErrorPopUp").activeSelf);
		Host.Run(1f);
		Assert.Equal(new Vector2(0, -39), At("CherryPick"));
		Assert.Equal(new Vector2(0, -200), At("RemoveAds"));
		Assert.Equal(new Vector2(-152, 126), At("FacebookFlag"));
		Assert.Equal(new Vector2(141.5f, 126), At("ShareFlagAndroid"));
		Assert.Equal(Vector3.one, Find("ScorePanel").transform.localScale);

		Get<NoInternetError>("NoInternet").ShowError();
		Assert.True(Find("InternetErrorPopUp").activeSelf && Find("InternetErrorPopUpGameOver").activeSelf);
		Get<NoInternetError>("NoInternet").HideError();
		Assert.False(Find("InternetErrorPopUp").activeSelf || Find("InternetErrorPopUpGameOver").activeSelf);
		Get<ShowBuyErrorPopUp>("GameOverCanvas").ShowError();
		Assert.True(Find("BuyErrorPopUp").activeSelf);
		Get<ShowBuyErrorPopUp>("GameOverCanvas").HideError();
		Assert.False(Find("BuyErrorPopUp").activeSelf);

		// Turning the canvas off and on reruns its setup, which must now read no_ads and hide
		// RemoveAds.
		ObscuredPrefs.SetBool("no_ads", true);
		Find("GameOverCanvas").SetActive(false);
		Find("GameOverCanvas").SetActive(true);
		Assert.False(Find("RemoveAds").activeSelf);
	}

	[Fact]
	public void SharingOpensTheShareSheetAndTheEscapedPages()
	{
		// A level of 7.9 must appear as 7 in the tweet text, so the value is cut down, not
		// rounded.
		AppSettings.Level = 7.9f;
		ShareFaceTweetRate share = GameOver();
		share.ShareIntentAndroid();
		Assert.True(Logged("oneLink.html?appid=com.example.rugby"));
		share.TwitterButton();
		share.CherryPickButton();
		Host.Run(0.15f);
		Assert.True(Logged("OpenURL: http://twitter.com/intent/tweet?text=Just+scored+7+in+"));
		Assert.True(Logged("%21+Beat+that%21+http%3A%2F%2Fwww."));
		Assert.True(Logged("&lang=en"));
		Assert.True(Logged("OpenURL: https://play.google.com/store/apps/details?id="));
		share.StartCoroutine(share.ShareScreenshot());
		Host.Step();
		string png = Directory.GetFiles(Application.persistentDataPath, "*.png").Single();
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4));
	}

	[Fact]
	public void TheFacebookQueryEscapesEveryParameter()
	{
		AppSettings.Level = 12;
		ShareFaceTweetRate share = GameOver();
		share.FacebookButton();
		// After one step the Facebook page is not yet logged, and within 0.1 s more it is, so the
		// open waits a short time.
		Host.Step();
		Assert.False(Logged("dialog/feed"));
		Host.Run(0.1f);
		string url = Host.Log.Single(l => l.Contains("dialog/feed"));
		Assert.StartsWith("OpenURL: http://www.facebook.com/dialog/feed?app_id=", url);
		Assert.Contains("&link=http%3A%2F%2Fgoo.gl%2F4QjjOC&name=", url);
		Assert.Contains("&description=Just+scored+12+in+", url);
		Assert.Contains("&redirect_uri=http%3A%2F%2Fwww.facebook.com%2F", url);
		// Six '&' mean seven parameters, app_id plus six more; an unescaped '&' inside any value
		// would raise the count.
		Assert.Equal(6, url.Count(c => c == '&'));
		// Substring(9) skips the nine characters of "OpenURL: ", so the check covers only the
		// address.
		Assert.DoesNotContain(" ", url.Substring(9));
	}

	[Fact]
	public void TheRatePromptComesAfterFiveGamesAndTweensAwayOnAnswer()
	{
		ObscuredPrefs.SetInt("gamesToRate", 5);
		ShareFaceTweetRate share = GameOver();
		GameObject prompt = Find("RatePopUp");
		Assert.True(prompt.activeSelf);
		// RateLater stores rate 2 and restarts the game count at 0. Later, Rate stores 1 and
		// NeverRate stores 3.
		share.RateLater();
		Assert.Equal(2, ObscuredPrefs.GetInt("rate"));
		Assert.Equal(0, ObscuredPrefs.GetInt("gamesToRate"));
		// The prompt leaves in steps: its Image is off by 0.25 s, it is near y 900 but still
		// active at 0.65 s, and it is inactive by 0.75 s.
		Host.Run(0.25f);
		Assert.False(prompt.GetComponent<Image>().enabled);
		Host.Run(0.4f);
		Assert.Equal(900, At("RatePopUp").y, 1);
		Assert.True(prompt.activeSelf);
		Host.Run(0.1f);
		Assert.False(prompt.activeSelf);

		share.OpenRatePopUp();
		Assert.True(prompt.activeSelf);
		share.Rate();
		Assert.True(Logged("OpenURL: https://play.google.com/store/apps/details?id="));
		Assert.Equal(1, ObscuredPrefs.GetInt("rate"));
		Host.Run(0.8f);
		share.OpenRatePopUp();
		Assert.False(prompt.activeSelf);
		share.NeverRate();
		Assert.Equal(3, ObscuredPrefs.GetInt("rate"));
		Assert.Equal(0, ObscuredPrefs.GetInt("gamesToRate"));
	}

	[Fact]
	public void RatedOrNeverKeepsThePromptHiddenAndNoConnectionKeepsItsState()
	{
		foreach (int rate in new[] { 1, 3 })
		{
			GameScene.Reset();
			ObscuredPrefs.SetInt("gamesToRate", 9);
			ObscuredPrefs.SetInt("rate", rate);
			GameOver();
			Assert.False(Find("RatePopUp").activeSelf);
		}
		GameScene.Reset();
		GameOver();
		Assert.False(Find("RatePopUp").activeSelf);
		Find("RatePopUp").SetActive(true);
		// With no connection, rerunning the screen's setup must leave the forced-on prompt as it
		// was.
		Host.SetReachability(NetworkReachability.NotReachable);
		Find("GameOverCanvas").SetActive(false);
		Find("GameOverCanvas").SetActive(true);
		Assert.True(Find("RatePopUp").activeSelf);
	}

	[Fact]
	public void PulsesScaleBackAndForthAndThePanelTweensAway()
	{
		GameOver();
		// min starts at 9 so the first reading replaces it; light starts at 0 and keeps the lowest
		// x seen.
		float max = 0, min = 9, light = 0, gift = 0;
		for (int i = 0; i < 120; i++)
		{
			Host.Step();
			max = System.Math.Max(max, Find("PlayButton").transform.localScale.x);
			min = System.Math.Min(min, Find("PlayButton").transform.localScale.x);
			light = System.Math.Min(light, Find("Light").transform.localScale.x);
		}
		Assert.InRange(max, 1.29f, 1.3f);
		Assert.InRange(min, 1f, 1.01f);
		Assert.InRange(light, -1.1f, -1.09f);
		Find("GameOverCanvas").SetActive(false);
		Find("MainMenuCanvas").SetActive(true);
		// Host.Step sits in the increment, so each reading is taken before its step.
		for (int i = 0; i < 60; i++, Host.Step()) gift = System.Math.Max(gift, Find("Gift").transform.localScale.x);
		Assert.InRange(gift, 1.24f, 1.25f);

		Find("GameOverCanvas").SetActive(true);
		// SendMessage calls TweenPanelAway by name; the panel stays active at 0.45 s and is off by
		// 0.55 s.
		Find("RestartPanel").SendMessage("TweenPanelAway");
		Host.Run(0.45f);
		Assert.True(Find("RestartPanel").activeSelf);
		Host.Run(0.1f);
		Assert.False(Find("RestartPanel").activeSelf);
	}
}
