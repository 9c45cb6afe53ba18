/*
 * Runs the skin shop screen. The arrow buttons step the player spawner through its pooled skins,
 * and UpdateShop then sets the requirement text, name, arrow states, select, locked and unlock
 * buttons and new-skin badges for the current skinID. Unlock state comes from ObscuredPrefs
 * booleans keyed by the skin index as a string, plus "unlock_all" and the int "newSkin". Holding
 * an arrow repeats the step from Update at a growing rate, and the like button unlocks a skin
 * through two timed Invoke calls.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ShopControllerScript : MonoBehaviour {

    private static ShopControllerScript instance;

    public SkinsUnlockChecker skinChecker;

    public GameObject newSkinOnButton;

    public Button back, foreward, unlock;
    public GameObject select, selectLocked;
    public Text selectText;
    public Sprite selectSprite;
    public GameObject like, newSkin, restoreFlag, restorePopUp;
    public Text total, best, infoText, nameText;

    /// <summary>
    /// Requirement text for each skin, indexed by skinID; UpdateShop replaces the entry with
    /// "UNLOCKED" once the skin's flag is set.
    /// </summary>
    string[] texts = new string[] { "UNLOCKED", "SCORE A TRY", "SCORE 2 TRIES", "SCORE 4\nOR\nTOTAL TRIES 15", "SCORE 5\nOR\nTOTAL TRIES 30", "SCORE 6\nOR\nTOTAL TRIES 45", 
        "SCORE 3 TRIES\n3 TIMES\nIN A ROW", "SCORE 5 TRIES\n3 TIMES\nIN A ROW", "SCORE 7\nOR\nTOTAL TRIES 70", "SCORE 8\nOR\nTOTAL TRIES 80", "SCORE 6 TRIES\n3 TIMES\nIN A ROW",
        "SCORE 9\nOR\nTOTAL TRIES 90", "SCORE 10\nOR\nTOTAL TRIES 100", "SCORE 12\nOR\nTOTAL TRIES 110", "SCORE 7 TRIES\n3 TIMES\nIN A ROW", "SCORE 13\nOR\nTOTAL TRIES 120", "SCORE 15\nOR\nTOTAL TRIES 130",
        "SCORE 9 TRIES\n3 TIMES\nIN A ROW", "SCORE 10 TRIES\n3 TIMES\nIN A ROW", "SCORE 17\nOR\nTOTAL TRIES 140", "UNLOCK ALL TEAMS", "SELECT RANDOMLY", "SCORE 19\nOR\nTOTAL TRIES 180",
        "SCORE 20\nOR\nTOTAL TRIES 200", "GET ON THE FIELD\n10 TIMES", "GET ON THE FIELD\n15 TIMES", "GET ON THE FIELD\n25 TIMES", "GET ON THE FIELD\n35 TIMES", "GET ON THE FIELD\n50 TIMES",
        "GET ON THE FIELD\n75 TIMES", "GET ON THE FIELD\n100 TIMES", "GET ON THE FIELD\n150 TIMES", "GET ON THE FIELD\n200 TIMES", "GET ON THE FIELD\n250 TIMES", "GET ON THE FIELD\n300 TIMES",
        "SCORE 25\nOR\nTOTAL TRIES 250", "SCORE 35\nOR\nTOTAL TRIES 350", "LIKE US ON FB", "GRHAAAARGH!", "DRAFT PLAYER", "UNLOCK ALL\nTEAMS", "CHOOSE RANDOMLY" };

    /// <summary>
    /// Display names indexed by skinID, so a skinID past the last name would throw in UpdateShop.
    /// </summary>
    string[] names = new string[] { "ARGENTINA", "AUSTRALIA", "CANADA", "FIJI", "NAMIBIA", "USA", "FRANCE", "JAPAN", "SAMOA", "GEORGIA", "ITALY", "IRELAND", "ENGLAND", "URUGUAY", "NEWCASTLE", "RUSSIA", "SOUTH AFRICA",
        "TONGA", "SCOTLAND", "NEW ZEALAND", "UNLOCK ALL", "RANDOM"};

    public PlayerSpawnerScript spawnerScript;

    public bool[] isNew;

    public SocialController socialController;

    public CheckInternetConnection internetConnection;

    public GameObject likeError;

    void Awake()
    {
        instance = this;
        // Skin 0 is marked unlocked on every Awake, so the first skin can always be selected.
        ObscuredPrefs.SetBool("0", true);
    }

    void OnEnable()
    {
        selectText.text = "SELECT";
        // On the first enable this runs before Start has filled isNew, which works only because
        // skinID is still 0 and the isNew lookup is skipped for 0.
        UpdateShop();
    }

    void Start()
    {
        isNew = SkinsUnlockChecker.isNew;
        best.text = ObscuredPrefs.GetInt("best").ToString();
        total.text = ObscuredPrefs.GetInt("total").ToString();
    }

    public void CheckUnlocksAfterBuying()
    {
        // The checker runs again only once "unlock_all" has been bought.
        if(ObscuredPrefs.GetBool("unlock_all") == true)
        {
            skinChecker.CheckUnlocks();
        }
    }

    public void ReCheckAfterBuyingUnlockAll()
    {
        isNew = SkinsUnlockChecker.isNew;
    }

    public void LeftButton()
    {
        spawnerScript.ShowPrevious();
        // skinID follows whatever skin the spawner now shows, so UpdateShop must come after
        // ShowPrevious.
        skinID = AppSettings.ActualPlayerSkin;
        SoundManagerScript.GetInstance().PlayButtonClick();
        UpdateShop();
    }

    public void RightButton()
    {
        spawnerScript.ShowNext();
        skinID = AppSettings.ActualPlayerSkin;
        SoundManagerScript.GetInstance().PlayButtonClick();
        UpdateShop();
    }

    void UpdateShop()
    {
        infoText.text = texts[skinID];
        nameText.text = names[skinID];

        // The entry two from the end of pooledTypes is the restore/unlock entry and the last one
        // is handled as always selectable; UpdateShop treats these by position, so reordering
        // pooledTypes changes which entries get this special handling.
        if (skinID == spawnerScript.pooledTypes.Length-2)
        {
            restoreFlag.SetActive(true);
        }
        else restoreFlag.SetActive(false);

        like.SetActive(false);

        // A skin counts as unlocked when ObscuredPrefs holds true under its index as a string, for
        // example key "3" for skinID 3.
        if (ObscuredPrefs.GetBool(skinID.ToString()) == true)
        {
            SwitchSelect(true);
            infoText.text = "UNLOCKED";
        }
        else
        {
            SwitchSelect(false);
        }

        if (skinID == spawnerScript.pooledTypes.Length-1)
        {
            SwitchForeward(true);
            SwitchSelect(true);
            if (ObscuredPrefs.GetBool("unlock_all") == true)
            {
                // Once everything is unlocked, the back arrow on the last entry is disabled.
                SwitchBack(false);
            }
            else
            {
                SwitchBack(true);
            }
        }
        else if (skinID == spawnerScript.pooledTypes.Length-3)
        {
            SwitchForeward(false);
            SwitchBack(true);
        }
        else
        {
            SwitchForeward(true);
            SwitchBack(true);
        }

        if (skinID == spawnerScript.pooledTypes.Length-2)
        {
            SwitchForeward(true);
            SwitchBack(false);
            select.SetActive(false);
            unlock.gameObject.SetActive(true);
        }
        else
        {
            // SwitchSelect above always hides the unlock button, so this block must run after it
            // to show unlock on the restore entry and to keep select opposite to the locked button
            // elsewhere.
            select.SetActive(!selectLocked.activeSelf);
            unlock.gameObject.SetActive(false);
        }

        // Skin 0 is never new, so the badge is hidden there.
        if (skinID > 0)
        {
            if (isNew[skinID])
            {
                newSkin.SetActive(true);
            }
            else
            {
                newSkin.SetActive(false);
            }
        }
        else newSkin.SetActive(false);

        // "newSkin" holds the index of a newly unlocked skin not yet viewed. With "newSkin" at 5
        // and skinID 2, the button badge is shown; stepping to 5 resets the value to 0 and the
        // badge is hidden.
        if (ObscuredPrefs.GetInt("newSkin") == skinID)
        {
            ObscuredPrefs.SetInt("newSkin", 0);
        }

        if (ObscuredPrefs.GetInt("newSkin") > skinID)
        {
            newSkinOnButton.SetActive(true);
        }
        else newSkinOnButton.SetActive(false);


    }

    /// <summary>
    /// Steps per hold cycle: the repeat interval is 0.5 divided by this value, so speeds 1, 2, 3
    /// and 4 give 0.5, 0.25, about 0.167 and 0.125 seconds.
    /// </summary>
    private float scrollSpeed = 1.0f;
    private bool leftButtonDown, rightButtonDown;
    private float buttonDownTimer;
    private int skinID;

    private void ProcessQuickScroll()
    {
        if (rightButtonDown)
        {
            buttonDownTimer += Time.deltaTime;
            // After a release, speed is 2, so the first repeat comes 0.25 seconds into a hold and
            // later repeats speed up until the 0.125 second cap.
            if (buttonDownTimer >= 0.5f/scrollSpeed)
            {
                // Hold-scrolling stops at skinID 19 going right and at 0 going left; single taps
                // go through RightButton and LeftButton without these bounds.
                if (skinID < 19)
                {
                    RightButton();
                }
                buttonDownTimer = 0.0f;
                if (scrollSpeed < 4)
                {
                    scrollSpeed += 1;
                }
            }
        }
        else if (leftButtonDown)
        {
            buttonDownTimer += Time.deltaTime;
            if (buttonDownTimer >= 0.5f/scrollSpeed)
            {
                if (skinID > 0)
                {
                    LeftButton();
                }
                buttonDownTimer = 0.0f;
                if (scrollSpeed < 4)
                {
                    scrollSpeed += 1;
                }
            }
        }
    }

    void Update()
    {
        ProcessQuickScroll();
    }

    void SwitchBack(bool isEnabled)
    {
        if (isEnabled == true)
        {
            back.interactable = true;
        }
        else back.interactable = false;
    }

    void SwitchForeward(bool isEnabled)
    {
        if (isEnabled == true)
        {
            foreward.interactable = true;
        }
        else foreward.interactable = false;
    }

    void SwitchSelect(bool isEnabled)
    {
        if (isEnabled == true)
        {
            select.SetActive(true);
            selectLocked.SetActive(false);
        }
        else
        {
            select.SetActive(false);
            selectLocked.SetActive(true);
        }
        // Every call hides the unlock button, whichever state is chosen.
        unlock.gameObject.SetActive(false);
    }

    //like button
    public void LikeButtonUnlock()
    {
        // Offline, nothing is stored and only the error popup is shown.
        if (internetConnection.internetConnection)
        {
            Invoke("LikeUnlock", 0.1f);
            // Two seconds after the page is opened, the skin under key "37" is unlocked and saved,
            // the like control is replaced by select, and achievements are checked again.
            Invoke("ChangeLikeToSelect", 2f);
        }
        else
        {
            ShowLikeError();
        }
    }

    void LikeUnlock()
    {
        ObscuredPrefs.SetBool("liked", true);
        ObscuredPrefs.Save();
        Application.OpenURL("https://www.facebook.com/ixbedor");
    }

    void ChangeLikeToSelect()
    {
        ObscuredPrefs.SetBool("37", true);
        Debug.Log("unlocking HERO by button");
        ObscuredPrefs.Save();
        like.SetActive(false);
        select.SetActive(true);
        socialController.CheckAchievements();
    }

    private void ShowLikeError()
    {
        likeError.SetActive(true);
    }

    public void HideLikeError()
    {
        likeError.SetActive(false);
    }

    public void RightButtonDown()
    {
        rightButtonDown = true;
    }

    public void LeftButtonDown()
    {
        leftButtonDown = true;
    }

    public void RightButtonUp()
    {
        rightButtonDown = false;
        // Releasing resets the timer and speed, so the next hold starts again at the slower rate.
        buttonDownTimer = 0.0f;
        scrollSpeed = 2.0f;
    }

    public void LeftButtonUp()
    {
        leftButtonDown = false;
        buttonDownTimer = 0.0f;
        scrollSpeed = 2.0f;
    }

    public static ShopControllerScript GetInstance()
    {
        return instance;
    }
}
