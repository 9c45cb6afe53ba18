/*
 * Plays the crowd-action sound once, on the first frame the main camera comes within 18 units of
 * this object.
 */
using UnityEngine;

public class TouchdownDistanceCrowdActionScript : MonoBehaviour {

	private bool isPlay = false;


	// Update is called once per frame
	void Update () {
            float distance = Vector3.Distance (this.transform.position, Camera.main.transform.position);

            if (distance < 18f && !isPlay) {
                Play();
            }
    }

	void Play() {
		SoundManagerScript.GetInstance().PlayCrowdAction();
        isPlay = true;
	}
}
