using UnityEngine;

// On the player's hit box: reaching the try zone scores a try, an opponent's body tackles.
public class PlayerHitScript : MonoBehaviour {

	public GameObject touchdownZone, fightAnimation, tackledCanvas;
	public Transform playerSpawner;

	void OnTriggerEnter2D(Collider2D target) {
		GameObject player = transform.parent.gameObject;
		if (target.gameObject == touchdownZone) {
			AppSettings.IsTouchdown = true;
			AppSettings.Level++;
			OpponentSpawnScript.GetInstance ().Spawn ();
			// Opponents already past the player go first; then the next try starts.
			Invoke ("NextTry", 0.25f);
		}
		else if (target.tag == "Opponent") {
			fightAnimation.transform.position = player.transform.position;
			player.SetActive (false);
			tackledCanvas.SetActive (true);
		}
	}

	void NextTry() {
		transform.parent.position = playerSpawner.position;
		AppSettings.IsTouchdown = false;
	}
}
