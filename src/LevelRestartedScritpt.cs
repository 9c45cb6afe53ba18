/*
 * Marks the level as restarted in the shared settings as soon as this object wakes.
 */
using UnityEngine;

public class LevelRestartedScritpt : MonoBehaviour{

	void Awake () {
		AppSettings.IsLevelRestarted = true;
	}
	
}
