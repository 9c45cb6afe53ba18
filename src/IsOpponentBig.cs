using UnityEngine;

/// <summary>
/// Holds only isBig, true unless changed in the inspector.
/// </summary>
public class IsOpponentBig : MonoBehaviour {

	public bool isBig = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
