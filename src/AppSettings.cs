using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AppSettings
{
	public static bool IsLevelRestarted;
	public static bool IsGameStarted;
	public static bool IsGameOver;
	public static bool IsTouchdown;
	public static bool IsInShop;
	public static bool IsShopNeeded;
	public static bool IsInGift;
	public static bool IsInSocialPopUp;
	public static bool IsAdPlaying;
	public static bool WatchedRewardedVideo;
	public static bool IsSoundEnabled = true;

	public static GameObject PlayerObject;
	public static int ActualPlayerSkin;
	// Tries scored in this run.
	public static float Level;
	public static float animationLoad;

	// Kept in the "wasSoundEnabled" pref, which AdsController reads.
	public static bool WasSoundEnabled
	{
		get { return ObscuredPrefs.GetBool ("wasSoundEnabled"); }
		set { ObscuredPrefs.SetBool ("wasSoundEnabled", value); }
	}

	// Clears the run's state and loads the main scene afresh; IsShopNeeded is kept.
	public static void RestartGame ()
	{
		IsLevelRestarted = false;
		IsGameStarted = false;
		IsGameOver = false;
		IsTouchdown = false;
		IsInShop = false;
		IsInGift = false;
		IsInSocialPopUp = false;
		IsAdPlaying = false;
		WatchedRewardedVideo = false;
		Level = 0;
		animationLoad = 0;
		Application.LoadLevel (0);
	}
}
