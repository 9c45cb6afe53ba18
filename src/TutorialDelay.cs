/*
 * Hides the hand object until more than delayTime seconds have passed, then shows it and stops the
 * timer, so it stays shown.
 */
using UnityEngine;

public class TutorialDelay : MonoBehaviour {

	public GameObject handObject;

	private float delayTimer;
	public float delayTime = 1f;

    private bool count = true;

    void Start() {

    }

    void Update() {
        if (count) {
            delayTimer += Time.deltaTime;
        }


        if (delayTimer > delayTime) {
            handObject.SetActive(true);
            count = false;
        }
        else {
            handObject.SetActive(false);
        }
    }
}
