/*
 * Runs the timed pause together with PauseCounterAnimationScript. StartPause, ignored after game
 * over, starts draining the counter and sets a flag so Update polls for an empty bar. When the bar
 * is empty, Update fades the scene out and calls EndPause, which refills the counter and clears
 * the pause state. IsPauseBlocked turns true one second after Start.
 */
using UnityEngine;
using System.Collections;

public class PauseTimerScript : MonoBehaviour {


	public static PauseTimerScript instane;


	public float pauseTime = 5f;
	private AnimatorStateInfo info ;
	public bool IsPaused;
	public bool IsPauseBlocked ;

	public GameObject touchdownCounter;
	private bool isUpdateCheckPause;

	// Use this for initialization
	void Start ()
	{
		if (touchdownCounter == null) {
			touchdownCounter = GameObject.Find("UICameraCounter");
		}
		instane = this;
		StartCoroutine ("StartAtNewGamePause");
	}

	// Update is called once per frame
	void Update ()
	{
		if (isUpdateCheckPause) {
			if (PauseCounterAnimationScript.GetInstance().IsPauseEnded()) {
				isUpdateCheckPause = false;
				SceneFadeInOutScript.GetInstance().FadeOut();
				AppSettings.animationLoad = 1f;
				EndPause ();
				IsPaused = false;
			}
		}
	}

	public static PauseTimerScript GetInstance ()
	{
		return instane;
	}

	public void StartPause ()
	{
		if (AppSettings.IsGameOver)
						return;



		if(touchdownCounter){
			IsPaused = true;
			IsPauseBlocked = false;
			PauseCounterAnimationScript.GetInstance().StopAnimating();
			PauseCounterAnimationScript.GetInstance().AnimatePauseBackward();
		}

		// This is set even without a counter object, and Update then still asks the counter script
		// for its state.
		isUpdateCheckPause = true;

	}

	IEnumerator RestartPause ()
	{ 
		yield return new WaitForSeconds (4.33f);

		Debug.Log ("RESTART !"); 
		IsPauseBlocked = true;
	}

	IEnumerator StartAtNewGamePause ()
	{ 
		yield return new WaitForSeconds (1f);
		IsPauseBlocked = true;
	}


	public void EndPause ()
	{

		if (GetComponent<GUITexture> ()) {
			GetComponent<GUITexture> ().enabled = false;
		}

		if(touchdownCounter){
			PauseCounterAnimationScript.GetInstance().StopAnimating();
			PauseCounterAnimationScript.GetInstance().AnimatePauseForward();
		}

		// Drops any pending Invoke calls on this component.
		CancelInvoke ();
		AppSettings.animationLoad = 1f;
		IsPaused = false;
		isUpdateCheckPause = false;
	}


}
