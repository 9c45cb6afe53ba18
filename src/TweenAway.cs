using UnityEngine;

public class TweenAway : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void TweenPanelAway() {
		// The name passed to Invoke must match DisableRestartScreen exactly. The panel is
		// deactivated 0.5 s after this call.
		Invoke("DisableRestartScreen", 0.5f);
	}

	void DisableRestartScreen() {
		gameObject.SetActive(false);
	}
}
