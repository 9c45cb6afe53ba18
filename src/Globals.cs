/*
 * Holds game-wide constants and static state: PlayerPrefs key names, progress counters,
 * starter-pack limits and gate thresholds, plus helper methods. Saved values go through
 * PlayerPrefs, remote tunables through PluginsManager.GetVariableValue with a caller-supplied
 * fallback, and data files through PluginsManager.GetFileData with bundled Resources copies as
 * backup. Every member is static, so all callers share one copy.
 */
using UnityEngine;
using System;
using RGPlugins;
using Newtonsoft.Json;
using PAPUnity;

public class Globals
{
    #region PlayerPref_Keys

    public const string Key_DailyObjectiveData = "DailyObjectiveData";
    public const string Key_TodaysObjectiveAchieved = "TodaysObjectiveAchieved";
    public const string Key_StarCount = "StarCount", Key_ScoreCount = "ScoreCount", Key_FinishLevelCount = "FinishLevelCount";

    public const string Key_AllBoosterGained = "AllBoosterGained", Key_MovesRemainingCount = "MovesRemainingCount";
    public const string Key_MovesToFinishLevel = "MovesToFinishLevel", Key_BeatScoreInLevels = "BeatScoreInLevels", Key_BeatLevelCount = "BeatLevelCount";
    public const string Key_UnlockGateKey = "UnlockGate_";

    public const string Key_StarCountHUD = "StarCountHUD";
    public static int ScreenWidthNative;
    public static int ScreenHeightNative;
    public static bool IsIPhoneX
    {
        get
        {
            return false;

        }
    }
    /// <summary>
    /// Backed by PlayerPrefs, so it reads as 0 until the key has been set.
    /// </summary>
    public static int TodaysObjectiveAchieved
    {
        get { return PlayerPrefs.GetInt(Key_TodaysObjectiveAchieved); }
        set
        {
            PlayerPrefs.SetInt(Key_TodaysObjectiveAchieved, value);
        }

    }

    public const string Key_StoryInfo = "StoryInfo_";
    /// <summary>
    /// Session totals that start at zero on each launch; nothing here persists them.
    /// </summary>
    public static int iTotalStarCount = 0, iTotalScoreCount = 0, iTotalLevelCompleted = 0, iTotalBoostPurchasedCount = 0, iTotalMovesCount = 0;

    public static int iBeatScoreCount = 0;
    public static int iTotalLevelBeat = 0;

    public static int iStarterPackCoinsCount = 100000;
    public static bool bIsStarterPackShown = false;
    public static int iLevelsPlayedCount_StarterPack = 0;

    public static int iLevelsPlayedMAX_StarterPack = 5;

    public static int iSessionsPlayedMAX_StarterPack = 5;


    //Level no.20,40,60,80,100

    public static bool bIsLevelRestarted = false;
    public static int[] GateUnlockStarVal = new int[4] { 50, 100, 150, 200 };

    public static bool IsIPhoneXDeviceBased = false;

    /// <summary>
    /// These match Milestone_1 to Milestone_4 of eLevelMilestone.
    /// </summary>
    public static int[] GateUnlockLevels = new int[4] { 20, 40, 60, 80 };

    public static int iMaxUnlockLevel = 0;

    private static int iMaxUnlockedLevel = 0;



    public enum eLevelMilestone
    {
        Milestone_1 = 20,
        Milestone_2 = 40,
        Milestone_3 = 60,
        Milestone_4 = 80,
        MAX = 100

    }

    //Functions

    public static DateTime GetDateTime()
    {
        // This is local device time, not UTC, so it follows the device clock and time zone.
        return DateTime.Now;
    }

   
    #endregion

    /// <summary>
    /// Lowercasing happens before the split, and pieces are trimmed but empty ones are kept: "A, b
    /// ,,C" on ',' gives "A","b","","C".
    /// </summary>
    public static string[] Split(string s, char c, bool aLowerCase = false)
    {
        if(aLowerCase)
            s = s.ToLower();
        string[] a = s.Split(c);
        for(int i = 0; i < a.Length; i++)
        {
            a[i] = a[i].Trim();
        }
        return a;
    }

    /// <summary>
    /// Null, non-numeric or out-of-range input is logged and yields 0, so a returned 0 may be bad
    /// input.
    /// </summary>
    public static int ConvertToInt(string s)
    {
        int iRetVal = 0;
        try
        {
            iRetVal = int.Parse(s);
        }
        catch(Exception ex)
        {
            UnityEngine.Debug.LogError("Value is not integer. Error: " + ex.Message + ". Value : " + s);
        }
        return iRetVal;
    }

    /// <summary>
    /// Falls back to bundled Resources only when the plugin returns null, not empty; the Android
    /// folder is searched before the shared one, and null comes back if all three miss.
    /// </summary>
    public static string GetFileData(string path)
    {
        string strFileData = PluginsManager.GetFileData(path);

        if(strFileData == null)
        {
            string strCDNFolderPath = "SeldeTroData/game_variable_api_files/cdn_files_android/";
            string strCDNFile = strCDNFolderPath + path;
            // Resources.Load takes paths without extensions, so everything from the first dot is
            // dropped: "levels/l1.json" becomes ".../levels/l1".
            strCDNFile = strCDNFile.Split('.')[0];

            TextAsset textFile = ((TextAsset)Resources.Load(strCDNFile, typeof(TextAsset)));
            if(textFile != null)
            {
                strFileData = textFile.text;
            }

            if(strFileData == null)
            {
                string strCDNRootFolder = "SeldeTroData/game_variable_api_files/cdn_files/";
                string strCDNFilePath = strCDNRootFolder + path;
                strCDNFilePath = strCDNFilePath.Split('.')[0];

                TextAsset textFile1 = ((TextAsset)Resources.Load(strCDNFilePath, typeof(TextAsset)));
                if(textFile1 != null)
                {
                    strFileData = textFile1.text;
                }
            }
        }

        return strFileData;
    }

    /// <summary>
    /// Sums saved stars for levels 1 to 999 using keys like Level.007.StarsCount; unsaved levels
    /// add 0.
    /// </summary>
    public static int GetTotalStarCount()
    {
        int iTotalStarCount = 0;

        for(int i = 1; i < 1000; i++)
        {
            int iStarsCount = PlayerPrefs.GetInt(string.Format("Level.{0:000}.StarsCount", i), 0);
            iTotalStarCount += iStarsCount;
        }

        return iTotalStarCount;
    }

    /// <summary>
    /// GameObject.Find only sees active objects, so nothing changes while Music is absent or
    /// inactive.
    /// </summary>
    public static void SetVolumFull()
    {
        if(GameObject.Find("Music") != null)
        {
            GameObject.Find("Music").GetComponent<AudioSource>().volume = 1.0f;
        }
    }

    public static void SetVolumZero()
    {
        if(GameObject.Find("Music") != null)
        {
            GameObject.Find("Music").GetComponent<AudioSource>().volume = 0.0f;
        }
    }

    /// <summary>
    /// Keeps iDefaultVal unless the remote value is non-empty and parses as an integer: "25" gives
    /// 25, "2.5" keeps the default.
    /// </summary>
    public static int GetGameVariableValueInt(string strVariableName, int iDefaultVal)
    {

        string strVarVal = PluginsManager.GetVariableValue(strVariableName);

        if(!string.IsNullOrEmpty(strVarVal))
        {

            int iVarVal = 0;
            if(int.TryParse(strVarVal, out iVarVal))
            {
                iDefaultVal = iVarVal;
            }
        }
        return iDefaultVal;
    }

    /// <summary>
    /// Same fallback rule as the int version: "1.5" gives 1.5f, "abc" keeps iDefaultVal.
    /// </summary>
    public static float GetGameVariableValueFloat(string strVariableName, float iDefaultVal)
    {

        string strVarVal = PluginsManager.GetVariableValue(strVariableName);

        if(!string.IsNullOrEmpty(strVarVal))
        {

            float iVarVal = 0;
            // Remote values always use a dot, whatever the device locale.
            if(float.TryParse(strVarVal, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out iVarVal))
            {
                iDefaultVal = iVarVal;
            }
        }

        return iDefaultVal;
    }
}
