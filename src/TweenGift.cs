/*
 * Pulses this element without end between its current scale and 1.25, taking half a second each
 * way.
 */
using UnityEngine;

public class TweenGift : MonoBehaviour {

	private RectTransform rectTransform;
	

	void Start () {
		rectTransform = GetComponent<RectTransform>();
		LeanTween.scale(rectTransform, new Vector3 (1.25f, 1.25f, 1.25f), 0.5f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
