/*
 * Steers the player with the first touch. Update pulls it toward the touch point, raised by half
 * of shiftTouch.y, with a Lerp factor that shrinks as the touch gets farther away; touches beyond
 * x ±8 aim at x ±7. LateUpdate, only in the PlayerRunAnimation state, tilts the sprite toward the
 * touch within ±15 degrees.
 */
using UnityEngine;

public class PlayerControllerScript : MonoBehaviour
{
	public float speed;
	public Vector2 shiftTouch;
	public float touchDistance = 5;
	private float localSpeed;
	private Animator anim;

	void Start ()
	{
		ScriptManager.playerController = this;
		anim = GetComponent<Animator> ();
	}

	void FixedUpdate ()
	{
	}

	void LateUpdate(){
		bool IsAnimationRun = anim.GetCurrentAnimatorStateInfo(0).IsName("PlayerRunAnimation");
		if (Input.touchCount > 0 && IsAnimationRun) {
			Touch touch = Input.GetTouch (0);
			// Aims 2 units above the touch; the -90 makes straight up 0 degrees, and at x ±7 or
			// beyond the tilt is zeroed.
			Vector3 touch2 = Camera.main.ScreenToWorldPoint (touch.position) + new Vector3(0,2,0);
			
			Vector3 difference = touch2 - transform.position;
			float rotationZ = Mathf.Atan2 (difference.y, difference.x) * Mathf.Rad2Deg - 90;
			if (rotationZ <-15)
				rotationZ = -15;
			if (rotationZ > 15)
				rotationZ = 15;
			if (transform.position.x >= 7 || transform.position.x <= -7) rotationZ = 0;

			transform.rotation = Quaternion.AngleAxis (rotationZ, Vector3.forward);
		}

	}

	void Update(){
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			Vector3 touch2 = Camera.main.ScreenToWorldPoint (touch.position);
			
			if (touch2.x > 8 || touch2.x < -8) {
				touch2 = new Vector3 (touch2.x < 0 ? -7 : 7, touch2.y + shiftTouch.y * 0.5f, -1);
				Vector3 pos = Vector3.Lerp (transform.position, touch2, GetSpeed () * Time.deltaTime);
				transform.position = new Vector3 (pos.x, pos.y, -1);
			}
			else{
				touch2 = new Vector3 (touch2.x, touch2.y + shiftTouch.y * 0.5f, -1);
				Vector3 pos = Vector3.Lerp (transform.position, touch2, GetSpeed () * Time.deltaTime);
				transform.position = new Vector3 (pos.x, pos.y, -1);
				
			}
		}
	}

	private float GetDistance ()
	{
		Vector3 worldPos = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
		worldPos.z = 0;
		
		float distance = Vector2.Distance (new Vector2 (worldPos.x, worldPos.y), new Vector2 (transform.position.x, transform.position.y));
		
		return distance;
	}

	private float GetSpeed ()
	{
		// With speed 10 and a touch 4 units away this gives 8, so at 60 fps Lerp moves about 0.13
		// of the gap per frame; the distance is to the raw touch, not the shifted target.
		localSpeed = speed - GetDistance () * 0.5f;
		return localSpeed;
	}
}
