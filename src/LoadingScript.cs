/*
 * Shows the loading object at start, then sends OnLevelWasLoaded to this same object, whose
 * handler RunGame hides it and shows the hold-to-play prompt.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour
{
	public GameObject Loading;
	public GameObject HoldToPlay;

	void Awake ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void Start ()
	{
		Loading.SetActive (true);
		HoldToPlay.SetActive (false);
		gameObject.SendMessage ("OnLevelWasLoaded", Application.loadedLevel);
	}

	void OnLevelWasLoaded ()
	{
		RunGame ();
	}

	void RunGame ()
	{
		Loading.SetActive (false);
		HoldToPlay.SetActive (true);
	}
}
