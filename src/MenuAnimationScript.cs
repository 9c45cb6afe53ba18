/*
 * Runs the main-menu idle state and the start of a run. While no game has started and the level
 * was not restarted, a coroutine fires a random player animation every two to four seconds. Update
 * waits for a touch inside a small square, or the space key, and then calls StartGame. StartGame
 * plays crowd sound and sets AppSettings.IsGameStarted, which also ends the animation loop at its
 * next check. It then triggers the run animations and hides the menu, skipping the camera and menu
 * triggers on a restarted level.
 */
using UnityEngine;
using System.Collections;
using RGPlugins.PromotionalBanner;

public class MenuAnimationScript : MonoBehaviour, UnityEngine.EventSystems.IEventSystemHandler
{
	public Animator hideMenu;
	public Vector2 touchPos;
	public float delta;
	/// <summary>
	/// Seconds after load before a touch may start the game; safetyTimer counts up to it in Update.
	/// </summary>
	public float safetyTime = 3f;
	private float safetyTimer;

	private Animator player;
	public bool IsRandomAnimationEnabled = true;
	private bool gameStarted;

	void OnEnable ()
	{
		// The player is read only when present here, while Start reads it without this check.
		if(AppSettings.PlayerObject != null)
		{
			player = AppSettings.PlayerObject.GetComponent<Animator>();
			if(IsRandomAnimationEnabled)
			{
				StartCoroutine ("RandomAnimations");
			}

		}
	}

	void  Start ()
	{

		player = AppSettings.PlayerObject.GetComponent<Animator>();
		if(IsRandomAnimationEnabled)
		{
			// OnEnable may have started it already; one loop only.
			StopCoroutine ("RandomAnimations");
			StartCoroutine ("RandomAnimations");
		}

		//Check for More Game when app launches
		if (RGMoreGameManger.Instance.bIsMoreGameInitilized) 
		{
			RGMoreGameManger.Instance.ShowMoreGamesOnLaunch ();	
		}
	}


	void  Update ()
	{
		safetyTimer += Time.deltaTime;
		if ((Input.touchCount > 0) && (AppSettings.IsInGift == false) && (AppSettings.IsInSocialPopUp == false)) {
			Touch touch = Input.GetTouch (0);
			Vector3 touch2 = Camera.main.ScreenToWorldPoint (touch.position);
						// The hit test is a square of half-width delta around touchPos in world
						// units: touchPos (0,-3) with delta 1 accepts x in (-1,1) and y in
						// (-4,-2); gameStarted makes it fire once.
						if ((touch2.x > touchPos.x - delta) && (touch2.x < touchPos.x + delta) && (touch2.y > touchPos.y - delta) && (touch2.y < touchPos.y + delta) && (safetyTimer > safetyTime) && !gameStarted) {

								StartGame ();
								gameStarted = true;
						}



				} 



		// The space key starts the game with none of the touch guards.
		if (Input.GetKeyDown (KeyCode.Space)) {
			StartGame ();
			gameStarted = true;

				} 
	}

	void OnDrawGizmos ()
	{
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireSphere (new Vector3 (touchPos.x, touchPos.y, 10f), delta);
	}

	IEnumerator RandomAnimations ()
	{
		while ((AppSettings.IsGameStarted == false) && (AppSettings.IsLevelRestarted == false)) {
			// The int Range excludes its upper bound, so rnd is 0 to 5.
			int rnd = Random.Range (0, 6);
			switch (rnd) {
			case 0:
				player.SetTrigger ("PushRight");
				break;
			case 1:
				player.SetTrigger ("PushLeft");
				break;
			case 2:
				player.SetTrigger ("SpinRight");
				break;
			case 3:
				player.SetTrigger ("SpinLeft");
				break;
			case 4:
				player.SetTrigger ("HitRight");
				break;
			case 5:
				player.SetTrigger ("HitLeft");
				break;
			}
			yield return new WaitForSeconds (Random.Range (2f, 4f));
		}
	}

	public void StartGame ()
	{
		SoundManagerScript.GetInstance ().PlayCrowdAction ();
		// Control comes back 0.15 s later through ScriptManager.
		Invoke ("TurnOnControl", 0.15f);
		AppSettings.IsGameStarted = true;
		if (!AppSettings.IsLevelRestarted) {
						Camera.main.GetComponent<Animator> ().SetTrigger ("RunGame");
				} 
		player.SetTrigger ("StartRun");
		FadeMenu ();
	}

	void TurnOnControl ()
	{
		ScriptManager.TurnOnControl ();
	}

	public void FadeMenu ()
	{
		if (!AppSettings.IsLevelRestarted) {
						hideMenu.SetTrigger ("HideMainMenu");
				}

		SoundManagerScript.GetInstance ().PlayCrowd ();

	}

	public void DisableObject ()
	{
	
		gameObject.SetActive (false);
	}
}
