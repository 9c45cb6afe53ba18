/*
 * Runs the post-game share and rate screen. It shows or hides a rate prompt, opens Facebook and
 * Twitter share pages with the current score, opens the Google Play store page, and can capture
 * the screen and pass it to an Android share intent. The prompt's state lives in ObscuredPrefs:
 * "rate" is 1 after rating and 3 after never, while 0 or 2 still allow the prompt, and
 * "gamesToRate" is read by OnEnable and cleared by the later and never buttons. Several handlers
 * defer their work with Invoke by method name, and closing the prompt chains TweenAway into
 * DisableRatePopUp on timers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

public class ShareFaceTweetRate : MonoBehaviour {

    public CheckInternetConnection internetConnection;

    public GameObject ratePopUp, androidShare, iOSShare;

    /// <summary>
    /// Refreshed from AppSettings.Level on every enable, then placed in the Facebook and Twitter
    /// share texts.
    /// </summary>
    public int score;

    private RectTransform rateRectTransform;

    private bool isProcessing;

    void Start()
    {
        // Cached once so that TweenAway can animate the prompt without looking the component up
        // again.
        rateRectTransform = ratePopUp.GetComponent<RectTransform>();
    }

    void OnEnable()
    {
        // The cast drops any fractional part of the level value.
        score = (int)AppSettings.Level;
        androidShare.SetActive(true);
        iOSShare.SetActive(false);

        //rating internet connection

        if (internetConnection.internetConnection)
        {
            // The prompt is only touched while a connection is reported; offline, it keeps
            // whatever active state it had before.
            if (ObscuredPrefs.GetInt("gamesToRate") >= 5)
            {
                ratePopUp.SetActive(true);
            }
            else
            {
                ratePopUp.SetActive(false);
            }
            // This check runs after the count check, so a stored rate of 1 or 3 hides the prompt
            // even when five or more games have been counted.
            if (ObscuredPrefs.GetInt("rate") == 1 || ObscuredPrefs.GetInt("rate") == 3)
            {
                ratePopUp.SetActive(false);
            }
        }
    }

    const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
    const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
    const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
    const string TWEET_LANGUAGE = "en";

    /// <summary>
    /// Shares plain text with the game's bundle identifier appended to the link, so the same call
    /// serves any build without editing the text.
    /// </summary>
    public void ShareIntentAndroid()
    {
        Debug.Log("Starting share intent android button");
        RGSocialShare.ShareTextToAll("Hey! I just made a highscore on Rugby Hero. Can you beat it? Download link - https://wwe.seldetro.com/oneLink/oneLink.html?appid=" + RGPlugins.Utilities.DeviceInfoManager.GetBundleIdentifier(), "Rugby Hero");
    }

    private void ShareIntentAndroid2()
    {
        StartCoroutine(ShareScreenshot());
    }

    public void ShareIntentIOS()
    {
        Debug.Log("Starting share intent IOS button");
    }

    public void CherryPickButton()
    {
        // Invoke finds the target by its name string, so renaming CherryPickButton2 would silently
        // stop this button from working; the same holds for the other Invoke calls.
        Invoke("CherryPickButton2", 0.1f);
    }

    void CherryPickButton2()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.seldetro.rugby&hl=en");
    }

    public void FacebookButton()
    {
        Invoke("FacebookButton2", 0.1f);
    }

    void FacebookButton2()
    {
        string url = "http://goo.gl/4QjjOC";
        string name = "Rugby Hero";
        string caption = "by Northwind Studio";
        // Reads score at call time, so the value is the one set by the most recent OnEnable.
        string description = "Just scored " + score + " in Rugby Hero! Beat that!";
        string picture = "http://scproxy-prod.adobecc.com/api?X-Location=https%3A%2F%2Fcc-eu1-prod.adobesc.com%2Fapi%2Fv1%2Fassets%2F6be4059b-ad0a-455c-98e1-a0e174f575e3%2Frenditions%2Fjpg%2F500?&link=4593a71a-44a6-40bc-5259-eda005bbbf2a";
        string redirect = "http://www.facebook.com/";

        ShareToFacebook(url, name, caption, description, picture, redirect);
    }

    public void TwitterButton()
    {
        Invoke("TwitterButton2", 0.1f);
    }

    void TwitterButton2()
    {
        string description = "Just scored " + score + " in Rugby Hero! Beat that! http://www.seldetro.com/";

        ShareToTwitter(description);
    }

    void ShareToFacebook(string linkParameter, string nameParameter, string captionParameter, string descriptionParameter, string pictureParameter, string redirectParameter)
    {
        // Each value is URL-escaped so that spaces, ampersands and the nested picture URL cannot
        // split the query string into extra parameters.
        Application.OpenURL(FACEBOOK_URL +
            "?app_id=" + FACEBOOK_APP_ID +
            "&link=" + WWW.EscapeURL(linkParameter) +
            "&name=" + WWW.EscapeURL(nameParameter) +
            "&caption=" + WWW.EscapeURL(captionParameter) +
            "&description=" + WWW.EscapeURL(descriptionParameter) +
            "&picture=" + WWW.EscapeURL(pictureParameter) +
            "&redirect_uri=" + WWW.EscapeURL(redirectParameter)
            );
    }

    void ShareToTwitter(string textToDisplay)
    {
        Application.OpenURL(TWITTER_ADDRESS +
            "?text=" + WWW.EscapeURL(textToDisplay) +
            "&lang=" + WWW.EscapeURL(TWEET_LANGUAGE));
    }

    public void OpenRatePopUp()
    {
        // Lets the player reopen the prompt after choosing later, but never after rating or
        // declining for good.
        if (ObscuredPrefs.GetInt("rate") == 0 || ObscuredPrefs.GetInt("rate") == 2)
        {
            ratePopUp.SetActive(true);
        }
    }

    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.seldetro.rugby&hl=en");
        // Rate leaves "gamesToRate" as it is; the stored 1 alone keeps OnEnable from showing the
        // prompt again.
        ObscuredPrefs.SetInt("rate", 1);
        Debug.Log("RATE BUTTON CLICKED");
        Invoke("TweenAway", .2f);
    }

    public void RateLater()
    {
        ObscuredPrefs.SetInt("rate", 2);
        // Resetting the count makes the prompt wait until "gamesToRate" reaches five again before
        // OnEnable shows it.
        ObscuredPrefs.SetInt("gamesToRate", 0);
        Debug.Log("LATER BUTTON CLICKED");
        Invoke("TweenAway", .2f);
    }

    public void NeverRate()
    {
        ObscuredPrefs.SetInt("rate", 3);
        ObscuredPrefs.SetInt("gamesToRate", 0);
        Debug.Log("NEVER BUTTON CLICKED");
        Invoke("TweenAway", .2f);
    }

    public void TweenAway()
    {
        // The background image is switched off at once so that the prompt does not block the
        // screen while it slides away.
        ratePopUp.GetComponent<Image>().enabled = false;
        // Moves the prompt to a y of 900 over 0.4 seconds; the 0.5 second delay below lets the
        // move finish before the object is deactivated.
        LeanTween.move(rateRectTransform, new Vector3(0, 900, 0), .4f).setEase(LeanTweenType.easeOutQuad);
        Invoke("DisableRatePopUp", .5f);
    }

    private void DisableRatePopUp()
    {
        ratePopUp.SetActive(false);
    }

    public IEnumerator ShareScreenshot()
    {
        // Waiting for the end of the frame makes ReadPixels read the fully rendered frame rather
        // than a partly drawn one.
        yield return new WaitForEndOfFrame();
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();

        var data = texture.EncodeToPNG();
        // The timestamp, down to the second, gives each capture its own file name in persistent
        // storage.
        var destination = Path.Combine(Application.persistentDataPath, 
            System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        File.WriteAllBytes(destination, data);

        // The editor skips the share step, so the PNG is written but never shared there.
        if (!Application.isEditor)
        {
            // block to open the file and share it ------------START
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            string sharemessage = "Body of message to be shared";
            string sharesub = "Subject of message";
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), sharemessage);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), sharesub);
            intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
    }
}
