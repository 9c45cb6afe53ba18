using UnityEngine;

public class InfoUpdateScript : MonoBehaviour {

	public SpriteFont text;

	/// <summary>
	/// Overwrites any inspector value with this object's SpriteFont, or null if absent.
	/// </summary>
	void Awake(){
		text = GetComponent<SpriteFont>();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void UpdateText() {

	}
}
