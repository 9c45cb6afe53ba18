// Stand-in for the publisher's plug-in kit (RGPlugins), which is not served anywhere: game variables
// and files that the kit downloads (read from persistentDataPath), device utilities (toasts logged),
// the ad service (stand-in: a rewarded video completes with its reward while the network is reachable)
// and the promotional banner namespace.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace RGPlugins
{
	public static class PluginsManager
	{
		/// <summary>A variable from the downloaded "game_variables.json" (name to value), or null.</summary>
		public static string GetVariableValue(string name)
		{
			string path = Path.Combine(Application.persistentDataPath, "game_variables.json");
			if (!File.Exists(path)) return null;
			Dictionary<string, string> vars = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path));
			string value;
			return vars != null && vars.TryGetValue(name, out value) ? value : null;
		}

		/// <summary>A downloaded file under persistentDataPath, or null.</summary>
		public static string GetFileData(string path)
		{
			string file = Path.Combine(Application.persistentDataPath, path);
			return File.Exists(file) ? File.ReadAllText(file) : null;
		}
	}
}

namespace RGPlugins.Utilities
{
	public enum ToastDuration { ShortDuration, LongDuration }

	public static class Util
	{
		public static bool IsNetworkAvailable() { return Application.internetReachability != NetworkReachability.NotReachable; }
	}

	public static class RGPluginsLogs
	{
		public static void Log(string message) { Debug.Log(message); }
	}

	/// <summary>Device toasts go to the log.</summary>
	public static class AndroidUtil
	{
		public static void ShowToast(string message, ToastDuration duration) { Debug.Log("Toast: " + message); }
	}

	public static class DeviceInfoManager
	{
		public static string GetBundleIdentifier() { return Application.identifier; }
	}
}

namespace RGPlugins.AdMediation
{
	public class AdResult
	{
		public bool IsRequestSuccessfull;
		public bool ShouldReleaseReward;
	}

	public class AdMediationManager
	{
		public delegate void OnAdRequestResult(AdResult result);
	}

	/// <summary>Ad service stand-in: nothing is shown; a requested video plays to its end at once.</summary>
	public static class RGAdSupportManager
	{
		internal static bool fill = true;

		public static bool IsVideoAvailable(string placement) { return fill && Utilities.Util.IsNetworkAvailable(); }

		public static void ShowVideoRewardAd(string placement, AdMediationManager.OnAdRequestResult callback)
		{
			Debug.Log("Rewarded video shown: " + placement);
			callback(new AdResult { IsRequestSuccessfull = true, ShouldReleaseReward = true });
		}
	}
}

namespace RGPlugins.PromotionalBanner
{
	/// <summary>The scripts name this namespace and use nothing in it.</summary>
	public static class PromotionalBannerManager { }
}

namespace PAPUnity
{
	/// <summary>Globals names this namespace and uses nothing in it.</summary>
	public static class PAPUnityInfo { }
}

/// <summary>Cross-promotion service stand-in: a blank preview image; the list is shown, then closed.</summary>
public class RGMoreGameManger
{
	static RGMoreGameManger instance;
	public static RGMoreGameManger Instance { get { return instance ?? (instance = new RGMoreGameManger()); } }

	public static event System.Action OnMoreGameClose;

	public bool bIsMoreGameInitilized = true;

	public Texture2D GetMoreGamePreviewImage() { return new Texture2D(256, 256) { name = "MoreGamesPreview" }; }

	public void ShowMoreGames()
	{
		Debug.Log("More games shown");
		if (OnMoreGameClose != null) OnMoreGameClose();
	}

	public void ShowMoreGamesOnLaunch() { Debug.Log("More games on launch"); }
}

/// <summary>Device share sheet stand-in: the shared text goes to the log.</summary>
public static class RGSocialShare
{
	public static void ShareTextToAll(string text, string subject) { Debug.Log("Share: " + subject + ": " + text); }
}

/// <summary>Device dialog stand-in: alerts go to the log.</summary>
public class UnityAndroidExtras
{
	public static UnityAndroidExtras instance = new UnityAndroidExtras();

	public void alert(string message, string button) { Debug.Log("Alert: " + message + " [" + button + "]"); }
}
