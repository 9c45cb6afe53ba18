/*
 * Moves this UI element left as the level number gains digits, every frame: x 0 below level 10,
 * -55 from 10, -135 from 100, always at y -80 on its anchors.
 */
using UnityEngine;

public class MovePauseBar : MonoBehaviour {

	private RectTransform rectTransform;

	private Vector3 twoDigitsPos;
	private Vector3 threeDigitsPos;
	private Vector3 oneDigitPos;

	// Use this for initialization
	void Start () {

		rectTransform = this.GetComponent<RectTransform>();

		twoDigitsPos = new Vector3(-55.0f,-80.0f,0.0f);
		threeDigitsPos = new Vector3(-135.0f,-80.0f,0.0f);
		oneDigitPos = new Vector3(0.0f,-80.0f,0.0f);

	}
	
	// Update is called once per frame
	void Update () {

		if (AppSettings.Level >= 100) {

			rectTransform.anchoredPosition = threeDigitsPos;
		}
		else if (AppSettings.Level >= 10) {

			rectTransform.anchoredPosition = twoDigitsPos;
		}
		else {

			rectTransform.anchoredPosition = oneDigitPos;
		}

	}
}
