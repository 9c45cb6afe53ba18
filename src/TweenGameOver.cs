/*
 * Animates the game-over screen with LeanTween each time it is enabled. The share flags, cherry
 * pick and remove-ads button each start from a set position and move on their own delays, and the
 * score panel scales up from zero. If the no_ads preference is set, the remove-ads button is
 * hidden instead of animated.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TweenGameOver : MonoBehaviour {

    // Animated UI elements
    public RectTransform scorePanel, skinButton, leaderboardButtonAndroid, leaderboardButtonIOS, playButton, removeAds, fbFlag, tweetFlag, shareFlagAndroid, shareFlagIOS, cherryPick;

	void OnEnable() {

        // Flags anim

        shareFlagIOS.anchoredPosition = new Vector3(141.5f, 126, 0);
        // The start and end positions match, so this flag does not visibly move; the set position
        // only resets it each time the screen opens. The same holds for the other three flags.
        LeanTween.move(shareFlagIOS, new Vector3(141.5f, 126, 0), 0.5f).setEase(LeanTweenType.easeInOutSine).setDelay(0.3f);

        shareFlagAndroid.anchoredPosition = new Vector3(141.5f, 126, 0);
        LeanTween.move(shareFlagAndroid, new Vector3(141.5f, 126, 0), 0.5f).setEase(LeanTweenType.easeInOutSine).setDelay(0.3f);

        fbFlag.anchoredPosition = new Vector3(-152, 126, 0);
        LeanTween.move(fbFlag, new Vector3(-152, 126, 0), 0.5f).setEase(LeanTweenType.easeInOutSine).setDelay(0.45f);

        tweetFlag.anchoredPosition = new Vector3(-152, 126, 0);
        LeanTween.move(tweetFlag, new Vector3(-152, 126, 0), 0.5f).setEase(LeanTweenType.easeInOutSine).setDelay(0.45f);

    
        // Cherry pick anim

        cherryPick.anchoredPosition = new Vector3(200, -39, 0);
        // This slides 200 units in from the right to x 0 over 0.25 s, starting after 0.2 s.
        LeanTween.move(cherryPick, new Vector3(0, -39, 0), 0.25f).setEase(LeanTweenType.easeInOutSine).setDelay(0.2f);

        // Remove ads anim
        if (!ObscuredPrefs.GetBool("no_ads")) {
            removeAds.anchoredPosition = new Vector3(220, -200, 0);
            // This slides 220 units in from the right, starting 0.1 s after the cherry pick.
            LeanTween.move(removeAds, new Vector3(0, -200, 0), 0.25f).setEase(LeanTweenType.easeInOutSine).setDelay(0.3f);
        }
        else {
            removeAds.gameObject.SetActive(false);
        }

            // Score panel anim
            scorePanel.localScale = Vector3.zero;
        // This grows from zero to full size over 0.3 s with no delay, so it starts before the
        // other tweens.
        LeanTween.scale(scorePanel, Vector3.one, 0.3f).setEase(LeanTweenType.easeInSine);       

    }

    void Update () {
	
	}
}
