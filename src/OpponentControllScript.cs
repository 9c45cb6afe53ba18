/*
 * Moves one opponent toward the player. FixedUpdate turns it so its local down axis points at the
 * player, and Update moves it along that axis while it is within runDistance. After a touchdown it
 * switches itself off once it is below the player. If the player object is inactive, it keeps its
 * last heading and, near the object named Fight, jumps and switches off. StartJump and StopJump,
 * also used by OpponentJumpScript, set and clear the jump state.
 */
using UnityEngine;

public class OpponentControllScript : MonoBehaviour
{
	public float speed;
	public Transform player;
	public GameObject background;
	public Animator animator;
	public float runDistance = 18;
	private bool isJump;
	public GameObject fightAnimation;
	public float gameOverJumpDistance = 5;
	private bool restartStarted;
	private float restartTimer;
	private float jumpTimer;
	private float jumpTime = 0.5f;
	private float restartTime = 1.9f;

	void Awake ()
	{

	}

	void OnEnable ()
	{
		// Clears the jump state each time the object is re-enabled.
		StopJump ();
	}

	void Start ()
	{
		fightAnimation = GameObject.Find ("Fight");
		if (AppSettings.IsLevelRestarted) {
			restartStarted = true;
		} else {
			restartStarted = false;
		}
	}
	
	void Update ()
	{
		// On a restarted level the opponent waits restartTime, 1.9 s, before it moves.
		if (restartStarted && restartTimer < restartTime) {
			restartTimer += Time.deltaTime;
			return;
		}

		player = AppSettings.PlayerObject.transform;
		
		
		if (!player)
			return;
		
		if (isJump) {
			// A jump moves it 1.5 times faster for jumpTime, 0.5 s, then holds it still.
			if (jumpTimer < jumpTime) {
				jumpTimer += Time.deltaTime;
				transform.Translate (Vector3.down * speed * 1.5f * Time.deltaTime);
			}
			return;
		}
		
		if (player.gameObject.activeInHierarchy) {
			float distance = Vector3.Distance (transform.position, player.transform.position);
			if (distance < runDistance)
				transform.Translate (Vector3.down * speed * Time.deltaTime);
			
			if (AppSettings.IsTouchdown) {
				if (transform.position.y < player.transform.position.y)
					gameObject.SetActive (false);
			}
		}	
		else {
			transform.Translate(Vector3.down * speed * Time.deltaTime);
			
			if (Vector3.Distance (transform.position, fightAnimation.transform.position) < gameOverJumpDistance) {
				animator.SetTrigger ("Jump");
				StartJump ();
				Invoke ("DisableAfterGameOverJump", 0.4f);
			}
		}
	}

	void DisableAfterGameOverJump ()
	{
		gameObject.SetActive (false);
	}
	
	void FixedUpdate ()
	{
		if (!player)
			return;
		
		if (player.gameObject.activeInHierarchy && !isJump) {
			// Adding 90 degrees turns local down toward the player: rotating (0,-1) by angle a +
			// 90 gives (cos a, sin a).
			float angle = Mathf.Atan2 (player.transform.position.y - transform.position.y, player.transform.position.x - transform.position.x) * Mathf.Rad2Deg + 90;
			transform.eulerAngles = new Vector3 (0, 0, angle);
		}
	}
	
	public void StartJump ()
	{
		isJump = true;
	}
	
	public void StopJump ()
	{
		isJump = false;
		jumpTimer = 0;
	}
}
