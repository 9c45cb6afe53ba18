/*
 * Tests drive the team shop through the menu scene and check text, active objects, stored prefs,
 * the Host log and sound plays. Each test first seeds ObscuredPrefs or SkinsUnlockChecker.isNew.
 * Then OpenShop loads the menu, shows the skin canvas and steps right a set number of entries.
 * Purchase tests steer the billing result with Host.ApproveNextPurchase, SetReachability and
 * RestrictBilling, and call Host.Step so that pending callbacks run. The Play base constructor
 * resets GameScene, so no state carries over between tests.
 */
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The team shop, choosing a team, and purchases.</summary>
public class ShopTests : Play
{
	static MenuManagerScript Manager { get { return Get<MenuManagerScript>("MenuManager"); } }
	static ShopControllerScript Shop { get { return Get<ShopControllerScript>("SkinCanvas"); } }
	static UnibillRugby Purchases { get { return Get<UnibillRugby>("Purchases"); } }

	/// <summary>
	/// The single Host.Step after ShowSkin lets the shop canvas set itself up before any
	/// RightButton call. Steps count from entry 0, so OpenShop(3) shows entry 3.
	/// </summary>
	static void OpenShop(int steps)
	{
		Menu(0.1f);
		Manager.ShowSkin();
		Host.Step();
		for (int i = 0; i < steps; i++) Shop.RightButton();
	}

	/// <summary>
	/// Back and Forward read the interactable flags of those buttons, and Name reads the shown team
	/// name.
	/// </summary>
	static bool Back { get { return Get<Button>("Back").interactable; } }
	static bool Forward { get { return Get<Button>("Forward").interactable; } }
	static string Name { get { return Get<Text>("Name").text; } }

	[Fact]
	public void BrowsingShowsEachTeamItsStateBadgesAndScores()
	{
		// Key "2" unlocks entry 2 and isNew[2] marks it as new, while entry 1 stays locked.
		ObscuredPrefs.SetInt("best", 6);
		ObscuredPrefs.SetInt("total", 40);
		ObscuredPrefs.SetBool("2", true);
		ObscuredPrefs.SetInt("newSkin", 3);
		SkinsUnlockChecker.isNew[2] = true;
		OpenShop(1);
		Assert.Equal("6", Get<Text>("Best").text);
		Assert.Equal("40", Get<Text>("Total").text);
		// Exactly one click is expected, one for each RightButton press in OpenShop(1).
		Assert.Equal(1, Host.Plays(Get<AudioSource>("ButtonClick")));
		Assert.Equal("AUSTRALIA", Name);
		Assert.Equal("SCORE A TRY", Get<Text>("Info").text);
		Assert.True(Find("SelectLocked").activeSelf && Find("NewSkinOnButton").activeSelf);
		Assert.False(Find("NewSkin").activeSelf || Find("Select").activeSelf);
		Shop.RightButton();
		Assert.Equal("CANADA", Name);
		Assert.Equal("UNLOCKED", Get<Text>("Info").text);
		Assert.True(Find("Select").activeSelf && Find("NewSkin").activeSelf);
		Assert.False(Find("SelectLocked").activeSelf);
		// Stepping past the new team resets newSkin from 3 to 0 and hides the badge on the menu
		// button.
		Shop.RightButton();
		Assert.Equal(0, ObscuredPrefs.GetInt("newSkin"));
		Assert.False(Find("NewSkinOnButton").activeSelf);
		// Four presses left from entry 3 reach RANDOM, so the list wraps below entry 0. Showing it
		// also swaps the player for a Random clone.
		Shop.LeftButton();
		Shop.LeftButton();
		Shop.LeftButton();
		Shop.LeftButton();
		Assert.Equal("RANDOM", Name);
		Assert.Equal("Random(Clone)", Player.name);
	}

	[Fact]
	public void TheLastTeamUnlockAllAndRandomEntriesSetTheButtons()
	{
		// Nineteen presses from entry 0 reach entry 19, the last team, where Forward is off.
		OpenShop(19);
		Assert.Equal("NEW ZEALAND", Name);
		Assert.False(Forward);
		Assert.True(Back);
		Shop.RightButton();
		Assert.Equal("UNLOCK ALL", Name);
		Assert.True(Forward && Find("RestoreFlag").activeSelf && Find("Unlock").activeSelf);
		Assert.False(Back || Find("Select").activeSelf);
		Shop.RightButton();
		Assert.True(Forward && Back && Find("Select").activeSelf);
		Assert.False(Find("RestoreFlag").activeSelf || Find("Unlock").activeSelf);
		// Once unlock_all is stored, leaving and reentering the same entry refreshes the buttons,
		// and Back turns off.
		ObscuredPrefs.SetBool("unlock_all", true);
		Shop.LeftButton();
		Shop.RightButton();
		Assert.False(Back);
	}

	[Fact]
	public void HoldingAButtonStepsFasterAndStopsAtTheEnds()
	{
		// While right is held, one second reaches entry 3 and three more seconds stop at 19 rather
		// than moving on to UNLOCK ALL. Holding left moves one entry within 0.26 s and stops at 0.
		OpenShop(0);
		Shop.RightButtonDown();
		Host.Run(1f);
		Assert.Equal(3, AppSettings.ActualPlayerSkin);
		Host.Run(3f);
		Assert.Equal(19, AppSettings.ActualPlayerSkin);
		Shop.RightButtonUp();
		Shop.LeftButtonDown();
		Host.Run(0.26f);
		Assert.Equal(18, AppSettings.ActualPlayerSkin);
		Host.Run(4f);
		Assert.Equal(0, AppSettings.ActualPlayerSkin);
	}

	[Fact]
	public void LikingUnlocksTheLikedTeamOnlineAndShowsAnErrorOffline()
	{
		// The like stores "liked" and opens the page at once, but key "37" is set only after a
		// further wait.
		OpenShop(0);
		Shop.LikeButtonUnlock();
		Host.Run(0.15f);
		Assert.True(ObscuredPrefs.GetBool("liked") && Logged("OpenURL: https://www.facebook.com/"));
		Assert.False(ObscuredPrefs.GetBool("37"));
		Host.Run(2f);
		Assert.True(ObscuredPrefs.GetBool("37") && Find("Select").activeSelf && Logged("ReportProgress: team_37"));
		Assert.False(Find("Like").activeSelf);
		// With no network the like shows LikeError instead, and HideLikeError closes it.
		Host.SetReachability(NetworkReachability.NotReachable);
		Shop.LikeButtonUnlock();
		Assert.True(Find("LikeError").activeSelf);
		Shop.HideLikeError();
		Assert.False(Find("LikeError").activeSelf);
	}

	[Fact]
	public void ChoosingATeamSavesItAndBackReturnsToTheSavedOne()
	{
		// Key "3" is unlocked first so that entry 3 can be selected. Opening the shop hides the
		// main menu and counts one visit for the session.
		ObscuredPrefs.SetBool("3", true);
		OpenShop(3);
		Assert.False(Find("MainMenuCanvas").activeSelf);
		Assert.Equal(1, ObscuredPrefs.GetInt("shop_visits_this_session"));
		SkinsUnlockChecker.isNew[3] = true;
		ObscuredPrefs.SetInt("newSkin", 5);
		// ShopSelect saves currentSkin and clears isNew[3]. The menu badge still shows because
		// newSkin was set to 5.
		Manager.ShopSelect();
		Host.Run(0.15f);
		Assert.Equal(3, ObscuredPrefs.GetInt("currentSkin"));
		Assert.True(Find("MainMenuCanvas").activeSelf && MenuManagerScript.IsMainMenu && Find("NewSkinBadge").activeSelf);
		Assert.False(SkinsUnlockChecker.isNew[3] || Find("SkinCanvas").activeSelf);
		// Moving to another entry and then leaving with SkitToMenuBack keeps the saved team, so
		// the player is a Team3 clone.
		Manager.ShowSkin();
		Shop.RightButton();
		Manager.SkitToMenuBack();
		Assert.Equal("Team3(Clone)", Player.name);

		// From the saved entry 3, eighteen presses land on 21 (RANDOM). Leaving through SkinToMenu
		// stores random_char and picks an unlocked team, 0 or 3, both now and after a reload.
		Manager.ShowSkin();
		for (int i = 0; i < 18; i++) Shop.RightButton();
		Manager.SkinToMenu();
		Assert.True(ObscuredPrefs.GetBool("random_char"));
		Assert.Contains(ObscuredPrefs.GetInt("currentSkin"), new[] { 0, 3 });
		Manager.ShowSkin();
		Assert.Equal(21, AppSettings.ActualPlayerSkin);
		Host.LoadLevel(0);
		Host.Run(0.1f);
		Assert.Contains(AppSettings.ActualPlayerSkin, new[] { 0, 3 });
	}

	[Fact]
	public void ApprovedPurchasesRemoveAdsAndUnlockEveryTeam()
	{
		OpenShop(0);
		Assert.True(UnibillRugby.isInit);
		// ApproveNextPurchase makes the next purchase succeed, and the grant arrives only after
		// Host.Step.
		Host.ApproveNextPurchase();
		Purchases.PurchaseRemoveAds();
		Host.Step();
		Assert.True(ObscuredPrefs.GetBool("no_ads"));
		Host.ApproveNextPurchase();
		Purchases.PurchaseUnlockAll();
		Assert.True(Find("LoadingIAPCanvas").activeSelf);
		Host.Step();
		Assert.False(Find("LoadingIAPCanvas").activeSelf);
		// All twenty keys 0–19 end up set. Every team except entry 0 is marked new, and newSkin is
		// set to 19.
		Assert.True(Enumerable.Range(0, 20).All(i => ObscuredPrefs.GetBool(i.ToString()) && SkinsUnlockChecker.isNew[i] == (i > 0)));
		Assert.Equal(19, ObscuredPrefs.GetInt("newSkin"));
		// RestorePurchases shows the pending texts until the next frame. A second call after a
		// success closes the popup.
		Find("RestorePopUp").SetActive(true);
		Purchases.RestorePurchases();
		Assert.Equal("RESTORING...", Purchases.restoreErrorText.text);
		Assert.Equal("WAIT", Purchases.restoreButtonText.text);
		Host.Step();
		Assert.Equal("RESTORE\nSUCCESSFUL", Purchases.restoreErrorText.text);
		Purchases.RestorePurchases();
		Assert.False(Find("RestorePopUp").activeSelf);
	}

	[Fact]
	public void AnUnpaidPurchaseGrantsNothing()
	{
		OpenShop(0);
		// Neither purchase is approved, so both fail, the loading canvas closes and no pref is
		// granted.
		Purchases.PurchaseRemoveAds();
		Purchases.PurchaseUnlockAll();
		Assert.True(Find("LoadingIAPCanvas").activeSelf);
		Host.Step();
		Assert.True(Logged("Purchase failed: com."));
		Assert.False(Find("LoadingIAPCanvas").activeSelf);
		Assert.False(ObscuredPrefs.GetBool("no_ads") || ObscuredPrefs.GetBool("unlock_all") || ObscuredPrefs.GetBool("1"));
		// An offline restore reports failure and offers a retry.
		Host.SetReachability(NetworkReachability.NotReachable);
		Purchases.RestorePurchases();
		Host.Step();
		Assert.Equal("RESTORE FAILED", Purchases.restoreErrorText.text);
		Assert.Equal("RETRY", Purchases.restoreButtonText.text);
	}

	[Fact]
	public void BeforeBillingIsReadyAPurchaseAlertsAndInitialisesAgain()
	{
		// Billing is left uninitialised when the shop opens offline, so a purchase only raises an
		// alert.
		Host.SetReachability(NetworkReachability.NotReachable);
		OpenShop(0);
		Assert.False(UnibillRugby.isInit);
		Purchases.PurchaseUnlockAll();
		Assert.True(Logged("Alert: Purchase failed. Please check your network"));
		Host.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
		// With billing restricted, two purchase attempts set billingRestrictedError. Once the
		// restriction is lifted, a purchase initialises billing again.
		Host.RestrictBilling(true);
		Purchases.PurchaseRemoveAds();
		Purchases.PurchaseRemoveAds();
		Assert.True(UnibillRugby.billingRestrictedError && Logged("disabled from the device settings"));
		Host.RestrictBilling(false);
		Purchases.PurchaseRemoveAds();
		Assert.True(UnibillRugby.isInit);
	}

	[Fact]
	public void WithoutTheInventoryAnErrorIsLoggedAndPurchasesAreOff()
	{
		// Renaming the inventory file makes the menu load without it. The finally block puts the
		// file back even if loading throws, so later tests still find it.
		string inventory = Path.Combine(Host.ResourcesFolder, "unibillInventory.json.txt");
		File.Move(inventory, inventory + ".off");
		try
		{
			Menu(0.1f);
		}
		finally
		{
			File.Move(inventory + ".off", inventory);
		}
		Assert.True(Logged("Error: You must define your purchasable inventory"));
		Assert.False(Find("Purchases").activeSelf);
	}
}
