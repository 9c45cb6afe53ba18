/*
 * Pops the logo in when the scene starts: its scale is set to zero, then springs to full size over
 * 0.5 s after a 0.1 s delay.
 */
using UnityEngine;

public class TweenLogo : MonoBehaviour {

	private RectTransform rectTransform;


	void Start () {
		rectTransform = GetComponent<RectTransform> ();
		rectTransform.localScale = Vector3.zero;
		LeanTween.scale (rectTransform, Vector3.one, 0.5f).setEase (LeanTweenType.easeSpring).setDelay (0.1f);

	}

	void OnLevelWasLoaded() {
	}


	// Update is called once per frame
	void Update () {

	}
	
}
