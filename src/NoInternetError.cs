/*
 * Shows or hides the two no-internet pop-ups, the in-game one and the game-over one, together.
 */
using UnityEngine;

public class NoInternetError : MonoBehaviour
{

	public GameObject internetErrorPopUp;  
	public GameObject internetErrorPopUpGameOver; 

	void Start ()
	{

	}

	void Update ()
	{
	
	}

	public void ShowError ()
	{
		internetErrorPopUp.SetActive (true);
		internetErrorPopUpGameOver.SetActive (true);
	}

	public void HideError ()
	{
		internetErrorPopUp.SetActive (false);
		internetErrorPopUpGameOver.SetActive (false);


	}
}
