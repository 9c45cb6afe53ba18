using UnityEngine;

/// <summary>
/// Layer numbers are used as indexes, and the pairs change the global Physics2D matrix, affecting
/// every scene until reset.
/// </summary>
public class IgnoreCollisionScript : MonoBehaviour {
	
	
	void Start () {
		// Ignora colisiones de empujar enemigo y objetos
		Physics2D.IgnoreLayerCollision (0, 10);

		// Ignora colisiones de player y enemigo con bala y bala contraria
		Physics2D.IgnoreLayerCollision(8, 9);
		Physics2D.IgnoreLayerCollision(9, 10);
		Physics2D.IgnoreLayerCollision(8, 11);
		Physics2D.IgnoreLayerCollision(8, 12);
		Physics2D.IgnoreLayerCollision(9, 11);
		Physics2D.IgnoreLayerCollision(9, 12);
		Physics2D.IgnoreLayerCollision(10, 11);
		Physics2D.IgnoreLayerCollision(11, 12);

		// Ignorar colisiones de players y enemigos con laser
		Physics2D.IgnoreLayerCollision(10, 14);

	}
}
