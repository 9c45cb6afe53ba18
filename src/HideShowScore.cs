/*
 * Each frame, shows the score object exactly while the counter camera object is itself active.
 */
using UnityEngine;

public class HideShowScore : MonoBehaviour {

    public GameObject uiCameraCounter;
    public GameObject score;

	// Update is called once per frame
	void Update () {
        if(uiCameraCounter.activeSelf) {
            score.SetActive(true);
        }
        else {
            score.SetActive(false);
        }
	}
}
