/*
 * Scrolls the menu background by moving its texture offset vertically, and nothing moves while
 * Time.timeScale is 0. The offset grows by speed each frame, not scaled by time, and wraps back
 * below 1. Once a game has started, a touch snaps it to 0.7, and when the running offset passes
 * 0.69 it is set to 0.7 and the component turns itself off.
 */
using UnityEngine;

public class MenuBgScroller : MonoBehaviour
{
	public Vector2 touchPos;
	public float delta;

	public float speed;
	public static MenuBgScroller current;
	private float pos;

	void Start ()
	{
		current = this;
		// Player control is switched off 0.1 s after start.
		Invoke ("DisableControl", 0.1f);
	}

	void Update ()
	{
		if (Time.timeScale != 0) {
						pos += speed;
						if (pos > 1f) {
								pos = pos - 1f;
						}
						GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (0f, pos);

						if ((Input.touchCount > 0) && MenuManagerScript.IsMainMenu) {
								Touch touch = Input.GetTouch (0);
								Vector3 touch2 = Camera.main.ScreenToWorldPoint (touch.position);
								if ((touch2.x > touchPos.x - delta) && (touch2.x < touchPos.x + delta) && (touch2.y > touchPos.y - delta) && (touch2.y < touchPos.y + delta) && (AppSettings.IsGameStarted)) {
										// A tap in the start area after the game began hides the
										// whole object 5 s later.
										Invoke ("Disable", 5.0f);

								}
						}


						if ((Input.touchCount > 0) && (AppSettings.IsGameStarted)) {
								GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (0f, 0.7f);

						}



		if (pos > 0.69f && AppSettings.IsGameStarted) {
			GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (0f, 0.7f);
						enabled = false;
				}

				}

	}

	void Disable ()
	{

		gameObject.SetActive (false); 
	}

	void DisableControl ()
	{

		ScriptManager.TurnOffControl ();
	}
}
