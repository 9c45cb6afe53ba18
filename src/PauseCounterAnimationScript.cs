/*
 * Animates the pause counter: a radial fill bar on this image and the scale of its parent.
 * AnimatePauseBackward drains the bar while the parent grows to TargetMaxScale.
 * AnimatePauseForward refills it while the parent shrinks back to 1, and StopAnimating halts both.
 * IsPauseEnded reports an empty bar, which PauseTimerScript polls.
 */
using UnityEngine;
using System.Collections;

public class PauseCounterAnimationScript : MonoBehaviour {
	public float StepCount = 25; //should be bigger than 1
	public float AnimationTime = 5f;
	public float TargetMaxScale = 1.3f;

	private static PauseCounterAnimationScript instance;
	private UnityEngine.UI.Image img;
	private float currentTime = 5f; 
	private float currentBarPosition = 1f;
	private float step;
	private float scaleStep;
	private bool animateForeward = false;
	private bool animateBackward = false;
	private Transform counterTransform;

	void Awake(){
		instance = this;
		img = GetComponent<UnityEngine.UI.Image>();
		counterTransform = transform.parent;
	}

	void Start(){
		// With the defaults, step is 5 / 25 = 0.2 s and scaleStep is 0.3 / 25 = 0.012; the bar
		// moves 1 / (5 / 0.2) = 0.04 per tick, so 25 ticks cross it.
		step = AnimationTime / StepCount;
		scaleStep = (TargetMaxScale - 1) / StepCount;
		currentTime = AnimationTime;
	}

	IEnumerator AnimateForeward(){
		while(animateForeward){
			currentTime = currentTime + step;
			currentBarPosition = currentBarPosition + 1f/(AnimationTime / step);
			img.fillAmount = currentBarPosition;
			counterTransform.localScale = new Vector3(counterTransform.localScale.x - scaleStep, counterTransform.localScale.y - scaleStep, 1);

			if(currentBarPosition >= 1f){
				currentBarPosition = 1f;
				counterTransform.localScale = new Vector3(1,1,1);
				break;
			}
			// Refill ticks every step, about 5 s in all with the defaults.
			yield return new WaitForSeconds(step);
		}
	}

	IEnumerator AnimateBackward(){
		while(animateBackward){
			currentTime = currentTime - step;
			currentBarPosition = currentBarPosition - 1f/(AnimationTime / step);
			img.fillAmount = currentBarPosition;
			counterTransform.localScale = new Vector3(counterTransform.localScale.x + scaleStep, counterTransform.localScale.y + scaleStep, 1);
			
			if(currentBarPosition <= 0f){
				currentBarPosition = 0f;
				counterTransform.localScale = new Vector3(TargetMaxScale,TargetMaxScale,1);
				break;
			}
			// Draining ticks every step / 4, about 1.25 s in all with the defaults.
			yield return new WaitForSeconds(step/4f);
		}
	}

	public static PauseCounterAnimationScript GetInstance(){
		return instance;
	}

	public void AnimatePauseForward(){
		animateForeward = true;
		StartCoroutine("AnimateForeward");
	}

	public void AnimatePauseBackward(){
		animateBackward = true;
		StartCoroutine("AnimateBackward");
	}

	public void StopAnimating(){
		animateForeward = false;
		animateBackward = false;
		StopCoroutine("AnimateForeward");
		StopCoroutine("AnimateBackward");
	}

	public bool IsPauseEnded(){
		return img.fillAmount<=0f;
	}

}
