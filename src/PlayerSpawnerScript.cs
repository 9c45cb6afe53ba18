using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerSpawnerScript : MonoBehaviour
{
	// Teams 0 to 19, then the unlock-all entry and the random entry.
	public GameObject[] pooledTypes;
	public int actualPlayer;

	void Awake ()
	{
		// Shown here so that AppSettings.PlayerObject is set before any Start.
		SelectSkin (ObscuredPrefs.GetInt ("currentSkin"));
	}

	public void ShowNext ()
	{
		actualPlayer++;
		if (actualPlayer >= pooledTypes.Length) {
			actualPlayer = 0;
		}
		Show ();
	}

	public void ShowPrevious ()
	{
		actualPlayer--;
		if (actualPlayer < 0) {
			actualPlayer = pooledTypes.Length - 1;
		}
		Show ();
	}

	public void SelectSkin (int skin)
	{
		actualPlayer = skin;
		Show ();
	}

	void Show ()
	{
		if (AppSettings.PlayerObject != null) {
			Destroy (AppSettings.PlayerObject);
		}
		GameObject player = (GameObject)Instantiate (pooledTypes [actualPlayer], transform.position, Quaternion.identity);
		player.SetActive (true);
		AppSettings.PlayerObject = player;
		AppSettings.ActualPlayerSkin = actualPlayer;
	}
}
