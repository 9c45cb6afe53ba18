/*
 * Hides the restore pop-up by deactivating its own object.
 */
using UnityEngine;

public class RestorePopUp : MonoBehaviour
{
	public void HidePopUp ()
	{
		gameObject.SetActive (false);
	}
}
