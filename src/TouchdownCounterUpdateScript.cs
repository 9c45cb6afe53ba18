using UnityEngine;

public class TouchdownCounterUpdateScript : MonoBehaviour {

   private SpriteFont text;

    void OnEnable() {
        // The null check covers objects without a SpriteFont.
        if (text != null) {
            text.SetText(AppSettings.Level.ToString());
        }
    }

    void Awake() {
        text = gameObject.GetComponent<SpriteFont>();
        if (text != null) {
            text.SetText(AppSettings.Level.ToString());
        }
    }

    void Start() {
        text = gameObject.GetComponent<SpriteFont>();
        //When level is restarted, componenet goes disabled in scene open event - this reenables it.
        text.enabled = false;
        text.enabled = true;
    }

    // Update is called once per frame
    void Update () {
       
        text.SetText(AppSettings.Level.ToString());

        // Visibility follows the started flag every frame.
        if (!AppSettings.IsGameStarted) {
            text.enabled = false;
        }
        else {
            text.enabled = true;
        }

        // A restarted level keeps the counter shown even before the game starts, overriding the
        // check above.
        if (AppSettings.IsLevelRestarted) {
            text.enabled = true;
        }

    }

	public void UpdateText() {
		text.SetText(AppSettings.Level.ToString());
	}
}
