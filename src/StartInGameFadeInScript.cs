/*
 * Sets up a level when the scene loads and starts it after a delay. It places the camera, fires
 * the camera's zoom trigger and holds a black overlay while the player's Animator stays disabled.
 * After startDelay seconds it starts the game, two seconds later it ends the player's blinking,
 * and half a second after that it turns the player's collider back on. Each frame, Update reads
 * the shared AppSettings.IsGameStarted flag to decide whether the overlay fades out or stays
 * black.
 */
using UnityEngine;

public class StartInGameFadeInScript : MonoBehaviour {

	// Sets background to black
	public Color black;

	// The fading speed
	public float fadeSpeed = 1.5F;

	// Camera for Touchdown resolution fix
	public GameObject camera;

	private float delayTimer;
	public float startDelay = 2.0f;

    // Menu animator
    public MenuAnimationScript menuAnimStart;
    private SpriteRenderer renderer;

    private Animator playerAnimator;

	// Use this for initialization
	void Awake() {
        // Runs in Awake, before any Start in the scene, so scripts that read this flag in their
        // own Start already see it set.
        AppSettings.IsLevelRestarted = true;
    }

	// Use this for initialization
	void Start () {
        AppSettings.WatchedRewardedVideo = false;

        renderer = GetComponent<SpriteRenderer>();

            // The flag is cleared right after unmuting, so the unmute happens only once per time
            // the flag is set.
            if (AppSettings.WasSoundEnabled) {
            SoundManagerScript.GetInstance( ).UnMute( );
            AppSettings.WasSoundEnabled = false;
        }

        // Touchdown resolution fix
        if (AppSettings.Level==0) {
			// Level 0 puts the camera far higher than every other level.
			camera.transform.position = new Vector3(0f, 62.9f, -10f);
		}
		else {
			camera.transform.position = new Vector3(0f, 5.185f, -10f);
		}

		// Touchdown zoom in
		Camera.main.GetComponent<Animator> ().SetTrigger ("RunGameRetry");

		// Autostart
		Invoke ("AutoStartGame", startDelay);

		// Invincibility blinking
		Invoke ("DisableBlinking", startDelay + 2f);
	}
	
	// Update is called once per frame
	void Update () {
        
        if (AppSettings.IsGameStarted) {
            // Lerp covers a share of the remaining gap each frame: at 60 fps that is 1.5 × 0.0167
            // ≈ 0.025, so the fade slows as it nears its target and never lands on it exactly.
            renderer.color = Color.Lerp(renderer.color, Color.clear, fadeSpeed * Time.deltaTime);
        }
		else {
            // The Animator is disabled again every frame until the game starts; AutoStartGame
            // turns it back on.
            AppSettings.PlayerObject.GetComponent<Animator>().enabled = false;
            renderer.color = Color.Lerp(renderer.color, black, fadeSpeed * Time.deltaTime);
		}
	}

	// Autostart
	void AutoStartGame () {
        SoundManagerScript.GetInstance().PlayTrumpet();
        menuAnimStart.StartGame();
        AppSettings.PlayerObject.GetComponent<Animator>().enabled = true;
    }

    private void DisableBlinking() {
        AppSettings.PlayerObject.GetComponent<Invincibility>().disableBlinking();
        // With the default startDelay of 2, the game starts at 2 s, blinking stops at 4 s and the
        // collider comes back at 4.5 s.
        Invoke("DisableInvincibility", 0.5f);
    }

    private void DisableInvincibility() {
        // This takes the collider from the player's child at index 2.
        AppSettings.PlayerObject.transform.GetChild(2).gameObject.GetComponent<CircleCollider2D>().enabled = true;
    }
}
