using UnityEngine;

public class TouchdownCameraGameOverScript : MonoBehaviour {
    
    // Update is called once per frame
    void Update () {
		// The object switches itself off once game over is flagged, and Update stops running from
		// then on.
		if (AppSettings.IsGameOver) {
			this.gameObject.SetActive(false);
		}
	}
}
