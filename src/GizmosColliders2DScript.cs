using UnityEngine;

/// <summary>
/// GIZMOS COLLIDERS2D SCRIPT
/// </summary>

//SIRVE PARA QUE EN LA (VENTANA DE ESCENAS Y CUALQUIER OTRA) SE PUEDAN VER LAS DELIMITACIONES DE LOS COLLIDERS 2D UTILIZADOS EN UN GAMEOBJECT
public class GizmosColliders2DScript : MonoBehaviour {

	BoxCollider2D box2D;
	CircleCollider2D circle2D;
	void OnDrawGizmos()
	{
		// Looked up on every gizmo draw, so added or removed colliders show at once.
		box2D = GetComponent<BoxCollider2D>();
		circle2D = GetComponent<CircleCollider2D>();
		if(box2D){
			Gizmos.color = Color.blue;
			Gizmos.DrawWireCube(this.transform.position, box2D.size);
		}
		// Not an else: an object with both colliders shows both outlines.
		if(circle2D){
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere(this.transform.position,circle2D.radius);
		}
	}
}
