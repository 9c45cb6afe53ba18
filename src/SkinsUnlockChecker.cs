/*
 * When the unlock_all pref is set, CheckUnlocks unlocks each team that is still locked and marks
 * it new; ResetIsNew clears every mark.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SkinsUnlockChecker : MonoBehaviour
{
	// One mark per shop entry: teams 0 to 19, unlock-all and random.
	public static bool[] isNew = new bool[22];

	public void CheckUnlocks ()
	{
		if (ObscuredPrefs.GetBool ("unlock_all")) {
			for (int i = 0; i < 20; i++) {
				if (!ObscuredPrefs.GetBool (i.ToString ())) {
					ObscuredPrefs.SetBool (i.ToString (), true);
					isNew [i] = true;
					// With several teams unlocked in one pass, the highest index is what is kept,
					// e.g. teams 3 and 7 give 7.
					ObscuredPrefs.SetInt ("newSkin", i);
				}
			}
			ObscuredPrefs.Save ();
		}
	}

	public void ResetIsNew ()
	{
		for (int i = 0; i < isNew.Length; i++) {
			isNew [i] = false;
		}
	}
}
