/*
 * Counts down from 10 on a UI Text once per second and plays a tick whose pitch rises by 0.1 each
 * time. When the count passes zero it ends the game, unless a retry was clicked or the retry error
 * is showing. Game over turns on the game-over camera and canvas and updates gamesToRate, total
 * and best in ObscuredPrefs. Update mutes the tick while an ad plays.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class TackledCounterUpdateScript : MonoBehaviour {

	public GameObject gameOverCamera;
    public GameObject retryError;
    public AudioSource countdown;
    public bool retryClicked;
    public SpriteRenderer fade;

    private Text text;
	private int counter = 10;
	private float pitch;

    void Start() {
        fade.enabled = false;
        pitch = 1.0f;
        text = GetComponent<Text>();
        InvokeRepeating("UpdateCounter", 0f, 1f);
    }

    void Update() {

        if (AppSettings.IsAdPlaying) {
            countdown.volume = 0;
        }
        else {
                countdown.volume = 1;
        }
    }

    /// <summary>
    /// The ticks show 10 down to 0, and the first tick plays at pitch 1.1. After 0 is shown, the
    /// counter drops to -1 and the game-over check runs; the counter is then clamped back to 0.
    /// While game over is blocked, each later tick shows 0 again, stays silent and repeats the
    /// check.
    /// </summary>
    void UpdateCounter() {
        if (counter > 0 && AppSettings.IsSoundEnabled && !gameOverCamera.activeSelf) {
            pitch = pitch + 0.1f;
            countdown.pitch = pitch;
            countdown.Play();
        }
        
        text.text = counter.ToString();

        if (counter >= 0) {
            counter -= 1;
        }

        if (counter < 0 && !retryError.activeSelf && !retryClicked) {
            // Stopping the repeating invoke makes this block run at most once.
            CancelInvoke();
            gameOverCamera.SetActive(true);
            AppSettings.IsGameOver = true;
            ObscuredPrefs.SetInt("gamesToRate", ObscuredPrefs.GetInt("gamesToRate") + 1);
            // total adds the level reached in each game, and best keeps the highest level.
            ObscuredPrefs.SetInt("total", ObscuredPrefs.GetInt("total") + (int)AppSettings.Level);
            if (AppSettings.Level > ObscuredPrefs.GetInt("best")) {
                ObscuredPrefs.SetInt("best", (int)AppSettings.Level);
            }
            MenuManagerScript.instance.gameOverCanvas.SetActive(true);
        }

        if (counter < 0) {
            counter = 0;
        }
    }
}
