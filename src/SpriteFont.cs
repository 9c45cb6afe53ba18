/*
 * Stores a text string; SetText only assigns it and does no rendering here.
 */
using UnityEngine;

public class SpriteFont : MonoBehaviour
{
	public string text;

	public void SetText (string value)
	{
		text = value;
	}
}
