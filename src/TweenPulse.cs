using UnityEngine;

public class TweenPulse : MonoBehaviour {

	private RectTransform rectTransform;
	

	// Use this for initialization
	void Start () {
		rectTransform = GetComponent<RectTransform>();
		// Ping-pongs forever between the starting scale and 1.3, taking 0.5 s each way.
		LeanTween.scale(rectTransform, new Vector3 (1.3f, 1.3f, 1.3f), 0.5f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
