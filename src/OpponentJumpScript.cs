/*
 * On contact with an object tagged Player, an opponent may jump over it. The int
 * Random.Range(0,19) gives 0 to 18, so big opponents jump on 14 of 19 draws and small ones on 4 of
 * 19.
 */
using UnityEngine;

public class OpponentJumpScript : MonoBehaviour {
	public GameObject shadow;
	public Animator opponentAnimator;
	public OpponentControllScript controlScript;
	public bool isBig;

	void Start () {

	}

	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D target){
		if(target.tag == "Player")
		{
			if(isBig){
				if(Random.Range(0,19) > 4){
					Invoke("Jump",0.01f);
				}
			}
			else if(!isBig){
				if(Random.Range(0,19)> 14){
					Invoke("Jump",0.01f);
				}
			}
		}
	}

	public void Jump(){
		shadow.SetActive (false);
		controlScript.StartJump ();
		opponentAnimator.SetTrigger("Jump");
		// The opponent is switched off 1.5 s after the jump starts.
		Invoke ("ClearJump", 1.5f);
	}

	private void ClearJump(){
		controlScript.gameObject.SetActive (false);
	}

	private void ResetJump(){

		controlScript.StopJump ();
	}
}
