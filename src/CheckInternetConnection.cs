/*
 * True whenever Unity reports any network reachability, carrier or local-area.
 */
using UnityEngine;

public class CheckInternetConnection : MonoBehaviour
{
	public bool internetConnection {
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}
}
