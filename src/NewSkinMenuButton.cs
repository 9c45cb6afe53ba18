/*
 * Shows the new-skin badge while preference newSkin is above zero; checked 0.1 s after start, on
 * each enable, or on direct call.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewSkinMenuButton : MonoBehaviour {

	public GameObject newSprite;

	void Start ()
	{
		Invoke("CheckSkins",.1f);
	}

	void OnEnable ()
	{
		Invoke("CheckSkins",.1f);
	}

	public void CheckSkins()
	{
		if(ObscuredPrefs.GetInt("newSkin") > 0)
		{
			newSprite.SetActive(true);
		}
		else
		{
			newSprite.SetActive(false);
		}
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}
