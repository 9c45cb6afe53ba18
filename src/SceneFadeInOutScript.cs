/*
 * Fades a sprite overlay away. Awake stores the one instance and its SpriteRenderer, and after
 * FadeOut, each Update lerps the colour toward clear by fadeSpeed times the frame time.
 */
using UnityEngine;

public class SceneFadeInOutScript : MonoBehaviour
{
	public float fadeSpeed = 1.5f;

	private static SceneFadeInOutScript instance;
	private SpriteRenderer overlay;
	private bool fadingOut;

	void Awake ()
	{
		instance = this;
		overlay = GetComponent<SpriteRenderer> ();
	}

	public static SceneFadeInOutScript GetInstance ()
	{
		return instance;
	}

	public void FadeOut ()
	{
		fadingOut = true;
	}

	void Update ()
	{
		if (fadingOut) {
			overlay.color = Color.Lerp (overlay.color, Color.clear, fadeSpeed * Time.deltaTime);
		}
	}
}
