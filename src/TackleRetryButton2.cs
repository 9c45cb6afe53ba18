/*
 * Runs the retry panel shown after a tackle. On enable it restores normal time, plays a whistle,
 * hides the error, and shows the free retry on level 0 or the ad-based retry on other levels. Both
 * retry paths add one to retries_this_session and set retryClicked on the countdown, which stops
 * the countdown from ending the game.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TackleRetryButton2 : MonoBehaviour {

	public GameObject retryAd, retryFree, retryError;
	public AdsController adsController;
	public TackledCounterUpdateScript tackledCounter;
	private bool result;
    
    void OnEnable() {
        Time.timeScale = 1;
        SoundManagerScript.GetInstance().PlayWhistle();
        retryError.SetActive(false);

        if (AppSettings.Level == 0) {
            retryAd.SetActive(false);
            retryFree.SetActive(true);
        }
        else {
            retryAd.SetActive(true);
            retryFree.SetActive(false);
        }
    }

    void Update () {
	}
    
    public void HideError() {
        retryError.SetActive(false);
    }

	
	public void RetryAdButton() {
        // When this returns false, the error stays visible and neither the retry count nor
        // retryClicked changes, so the countdown keeps going.
        if (!adsController.ShowRewardedVideo())
        {
            retryError.SetActive(true);
            Debug.Log("NO REWARDED VIDEO READY");
            return;
        }
        
        ObscuredPrefs.SetInt ("retries_this_session", ObscuredPrefs.GetInt ("retries_this_session") + 1);
        tackledCounter.retryClicked = true;
        retryError.SetActive (false);
	}

	public void RetryFreeButton() {
        ObscuredPrefs.SetInt ("retries_this_session", ObscuredPrefs.GetInt ("retries_this_session") + 1);
        tackledCounter.retryClicked = true;
        // Only the free retry loads scene 1 here; the ad path loads no scene in this class.
        Application.LoadLevel (1);
	}
}
