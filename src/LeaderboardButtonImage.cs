/*
 * Assigns the google sprite to the linked Image when the component starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardButtonImage : MonoBehaviour {

	public Sprite ios;
	public Sprite google;

	public Image image;
	// Use this for initialization
	void Start () {

		image.sprite = google;
	
	}
}
