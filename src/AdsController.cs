/*
 * Shows a rewarded video ad for the "Retry" placement and, once the reward is granted, resumes
 * play by restoring sound and time scale and loading scene 1. ShowRewardedVideo returns true only
 * when the ad was requested; otherwise it shows a toast and returns false.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using RGPlugins.AdMediation;
using RGPlugins.Utilities;

public class AdsController : MonoBehaviour
{
	private static AdMediationManager.OnAdRequestResult rewardedVideoCallback;
	// Use this for initialization
	void Start ()
	{
	
	}
	public bool ShowRewardedVideo()
	{
		if (Util.IsNetworkAvailable ()) 
		{
			if(RGAdSupportManager.IsVideoAvailable("Retry"))
			{
				RGPluginsLogs.Log("#### Requesting Rewarded video Free_Revive_ContinuePlay");
				RGAdSupportManager.ShowVideoRewardAd("Retry",(callBackObj) =>
				                                     {
					// Both flags must hold; a failed or unrewarded view leaves the game where it
					// is.
					if(callBackObj.IsRequestSuccessfull && callBackObj.ShouldReleaseReward)
					{
						Debug.Log("#### supersonic reward completed");
						AppSettings.WatchedRewardedVideo = true;
						if (ObscuredPrefs.GetBool ("wasSoundEnabled"))
							SoundManagerScript.GetInstance ().UnMute ();
						// Reset to normal speed before loading, since a zero time scale would
						// freeze the loaded scene.
						Time.timeScale = 1;
						Application.LoadLevel (1);
						RGPluginsLogs.Log("You have successfully seen the video ad. Here is the reward.");
					}
				});
				// True only means the ad was requested; the reward arrives later through the
				// callback.
				return true;
			}
			else
			{
				if(Application.internetReachability == NetworkReachability.NotReachable)
				{
					RGPluginsLogs.Log("#### Not available Rewarded video Free coins" );
					AndroidUtil.ShowToast ("Please check your network connection and try again", ToastDuration.ShortDuration);
				}
				else
				{
					RGPluginsLogs.Log("#### Not available Rewarded video Free coins" );
					AndroidUtil.ShowToast ("Video Not Available" , ToastDuration.ShortDuration);
				}
			}
			return false;
		}
		else
		{

			AndroidUtil.ShowToast ("Please check your network connection and try again", ToastDuration.ShortDuration);
			return false;
		}
	}
}
