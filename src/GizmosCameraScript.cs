/*
 * Draws a cyan 12.5-by-20 wire rectangle around this object in the Scene view.
 */
using UnityEngine;

public class GizmosCameraScript : MonoBehaviour {

	void OnDrawGizmos() {
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireCube (this.transform.position, new Vector3(12.5f,20f,0f));
	}
}
