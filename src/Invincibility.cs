/*
 * Blinks the sprite while blinking is set by switching its alpha between fully opaque and fully
 * transparent every blinkingSpeed seconds, and keeps it opaque otherwise. Calling disableBlinking
 * stops the blinking at once.
 */
using UnityEngine;

public class Invincibility : MonoBehaviour {
	
	// variables for blinking
	public bool blinking= false;
	/// <summary>
	/// Seconds that each visible or hidden phase lasts before it toggles.
	/// </summary>
	private float blinkingSpeed = .15f;
	private float tempTimer;
	private bool on = true;


	private float blinkingDelayTimer;

	// variables for alfa
	private float alfa;
	private bool isIncreasing;

	// variables
	SpriteRenderer spriteRenderer;
	
	// Use this for initialization
	void Start () {

		if (AppSettings.IsLevelRestarted) {
			GetComponent<Animator> ().enabled = false;
		}
		spriteRenderer = GetComponent<SpriteRenderer>();
	}
	


	/// <summary>
	/// The color is written every frame, so any tint set elsewhere on this renderer is replaced by
	/// white at the computed alpha.
	/// </summary>
	void Update() {

		if (blinking) {
			tempTimer += Time.deltaTime;
			if (on) {
				alfa = 1f;
			} else {
				alfa = 0f;
			}
			if (on && tempTimer > blinkingSpeed) {
				on = false;
				tempTimer = 0;
			} else if (!on && tempTimer > blinkingSpeed) {
				on = true;
				tempTimer = 0;
			}
		 } else {
			alfa = 1.0f;
		}
		
		Color newColor = new Color(1F, 1F, 1F, alfa);
		spriteRenderer.color = newColor;
		
	}

	public void  disableBlinking() {
		blinking = false;
		Color newColor = new Color(1F, 1F, 1F, 1f);
		gameObject.GetComponent<SpriteRenderer> ().color = newColor;
	}
}
