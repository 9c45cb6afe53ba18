/*
 * Switches between the main menu, game over and skin shop canvases, and stores the chosen skin.
 * Start opens the shop when AppSettings.IsShopNeeded is set, which GameOverToSkin does before
 * restarting the game; otherwise it opens the main menu. The preference random_char marks a random
 * skin choice: picking skin 21 in the shop saves it, and while it is set a fresh launch picks a
 * random unlocked skin. Each path back to the menu resets IsMainMenu, IsShopNeeded and
 * IsRestartNeeded.
 */
using UnityEngine;
using System.Collections.Generic;
using RGPlugins.PromotionalBanner;
using CodeStage.AntiCheat.ObscuredTypes;

public class MenuManagerScript : MonoBehaviour
{

	public GameObject loadingIAPCanvas;


	public GameObject mainMenuCanvas;
	public GameObject gameOverCanvas;
	public GameObject skinCanvas;
	public GameObject tutorialAnim;

	public SkinsUnlockChecker skinChecker;
	public PlayerSpawnerScript playerSpawner;
	public static bool IsMainMenu;
	public static bool IsRestartNeeded;

	public GameObject shopPanel;

	public NewSkinMenuButton newSkinsMenuButton;

	public static MenuManagerScript instance;

	void Awake ()
	{
		instance = this;
	}


	void  Start ()
	{
		AppSettings.IsInShop = false;

		if (AppSettings.IsShopNeeded) {
			ShowSkin (); 
		} else {
			ShowMainMenu ();
		}

		if (ObscuredPrefs.GetBool ("random_char") && !AppSettings.IsLevelRestarted) {
						RandomizePlayer ();
				}
	}

	public void ShowMainMenu ()
	{
		tutorialAnim.SetActive (true);
		// Returning to the menu after a game over, or when a restart was asked for, first restarts
		// the game through AppSettings.
		if ((AppSettings.IsGameOver || IsRestartNeeded)) {
			AppSettings.RestartGame ();
		}
			

		mainMenuCanvas.SetActive (true);
		gameOverCanvas.SetActive (false);
		skinCanvas.SetActive (false);
		AppSettings.IsShopNeeded = false;
		MenuManagerScript.IsMainMenu = true;
		IsRestartNeeded = false;
	}

	void Skin ()
	{
		ShowSkin ();

	}

	public void ShowSkin ()
	{
			

		IsMainMenu = false;
		
		tutorialAnim.SetActive (false);
		AppSettings.IsInShop = true;
		
				// Counts shop openings in the preference shop_visits_this_session.
				ObscuredPrefs.SetInt ("shop_visits_this_session", ObscuredPrefs.GetInt ("shop_visits_this_session") + 1); 


		mainMenuCanvas.SetActive (false);
		gameOverCanvas.SetActive (false);
		skinCanvas.SetActive (true);


		if (ObscuredPrefs.GetBool ("random_char")) {
			Debug.Log ("Random, showing random skin");
			// With random_char set, the spawner index is put at 20 before ShowNext; skin 21 is the
			// random choice in SkinToMenu.
			playerSpawner.actualPlayer = 20;
			playerSpawner.ShowNext ();
		} else {
			Debug.Log ("Not random, showing actual skin");
		}
		
	}

	public void SkitToMenuBack()
	{
				int cr = ObscuredPrefs.GetInt ("currentSkin");
				AppSettings.ActualPlayerSkin = ObscuredPrefs.GetInt ("currentSkin");

				newSkinsMenuButton.CheckSkins ();
				

				// The index is set one below the saved skin before ShowNext, as ShowSkin does with
				// 20.
				playerSpawner.actualPlayer = cr - 1;
				playerSpawner.ShowNext ();

				tutorialAnim.SetActive (true);

				mainMenuCanvas.SetActive (true);
				gameOverCanvas.SetActive (false);
				skinCanvas.SetActive (false);
				AppSettings.IsShopNeeded = false;
				AppSettings.IsInShop = false;
				MenuManagerScript.IsMainMenu = true;
				IsRestartNeeded = false;


	}

	public void ShopSelect ()
	{
		// Leaves the shop for the menu 0.1 s after the selection.
		Invoke ("SkinToMenu", 0.1f);
	}

	public void SkinToMenu ()
	{
		// Skin 21 stands for a random pick: a random unlocked skin is chosen and random_char is
		// saved as true, while any other skin clears it. In that case currentSkin stores 21 as
		// well.
		if (AppSettings.ActualPlayerSkin == 21) {
				RandomizePlayer ();
				ObscuredPrefs.SetBool ("random_char", true);
		} else {
				ObscuredPrefs.SetBool ("random_char", false);
				}
				ObscuredPrefs.SetInt ("currentSkin", AppSettings.ActualPlayerSkin);
				ObscuredPrefs.Save ();

				newSkinsMenuButton.CheckSkins ();

				AppSettings.IsInShop = false;

				skinChecker.ResetIsNew ();
				ShowMainMenu ();

	
	}

	public void GameOverToSkin ()
	{
		AppSettings.IsShopNeeded = true;
		AppSettings.RestartGame ();
	}

	private void RandomizePlayer ()
	{
		List<int> unlockPlayer = new List<int> ();
		// Collects unlocked ids from bool preferences keyed by the id as text, running from -1 to
		// pooledTypes.Length - 3; with 23 pooled types it checks "-1" through "20". At least one
		// id must be unlocked for the pick below.
		for (int i = -1; i < playerSpawner.pooledTypes.Length - 2; i++) {
			if (ObscuredPrefs.GetBool(i.ToString())) {
				unlockPlayer.Add (i);
			}
		}
		int s = Random.Range (0, unlockPlayer.Count);
		Debug.Log ("randomized player = " + unlockPlayer [s]);
		playerSpawner.SelectSkin (unlockPlayer [s]);

	}

	#region IAPS

	public void ShowLoadingIAPCanvas()
	{
		loadingIAPCanvas.SetActive (true);
	}

	public void HideLoadingIAPCanvas()
	{
		loadingIAPCanvas.SetActive (false);
	}

	#endregion IAPS
}
