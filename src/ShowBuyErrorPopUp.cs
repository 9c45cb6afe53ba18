/*
 * Shows and hides one error popup object, which starts hidden once Start runs.
 */
using UnityEngine;

public class ShowBuyErrorPopUp : MonoBehaviour {

    public GameObject errorObject;

    public void ShowError()
    {
        errorObject.SetActive(true);
    }

    public void HideError()
    {
        errorObject.SetActive(false);
    }

    void Start () {
        HideError();
    }

    void Update () {
	
	}
}
