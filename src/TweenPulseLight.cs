using UnityEngine;

/// <summary>
/// Pulses this element without end toward scale 1.1, taking 0.9 s each way. When positive is false,
/// the target X scale is -1.1, so the element is mirrored horizontally at that end of the loop.
/// </summary>
public class TweenPulseLight : MonoBehaviour {

	private RectTransform rectTransform;
	public bool positive = false;

	// Use this for initialization
	void Start () {

		rectTransform = GetComponent<RectTransform>();

		if (!positive) {
			LeanTween.scale(rectTransform, new Vector3 (-1.1f, 1.1f, 1.1f), 0.9f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
		}
		else {
			LeanTween.scale(rectTransform, new Vector3 (1.1f, 1.1f, 1.1f), 0.9f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
