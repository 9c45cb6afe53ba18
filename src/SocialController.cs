using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SocialController : MonoBehaviour
{
	// Reports the achievement of every unlocked team: 0 to 19 and the liked team 37.
	public void CheckAchievements ()
	{
		for (int i = 0; i < 38; i++) {
			if ((i < 20 || i == 37) && ObscuredPrefs.GetBool (i.ToString ())) {
				Social.ReportProgress ("team_" + i, 100.0, (bool success) => {});
			}
		}
	}
}
