// Stand-in for the LeanTween tweening plug-in: moves a RectTransform's anchoredPosition or scales its
// localScale over time, eased by the named curve; tweens advance each frame from a hidden updater object.
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutQuad, easeInSine, easeInOutSine, easeSpring }

public class LTDescr
{
	internal RectTransform target;
	internal bool scale, pingPong, begun;
	internal Vector3 from, to;
	internal float time, delay, elapsed;
	internal LeanTweenType ease = LeanTweenType.linear;

	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setLoopPingPong() { pingPong = true; return this; }

	internal Vector3 value
	{
		get { return scale ? target.localScale : (Vector3)target.anchoredPosition; }
		set { if (scale) target.localScale = value; else target.anchoredPosition = value; }
	}

	static float Ease(LeanTweenType type, float t)
	{
		switch (type)
		{
			case LeanTweenType.easeOutQuad: return t * (2 - t);
			case LeanTweenType.easeInSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case LeanTweenType.easeInOutSine: return (1 - Mathf.Cos(t * Mathf.PI)) / 2;
			// easeSpring here is a damped cosine; LeanTween's own spring curve is a different
			// sine-based formula with an overshoot factor, so springy tweens move differently than
			// in the game.
			case LeanTweenType.easeSpring: return 1 - Mathf.Cos(t * Mathf.PI * 2.5f) * (1 - t) * (1 - t);
			default: return t;
		}
	}

	/// <summary>False once the tween is over.</summary>
	internal bool Advance(float dt)
	{
		if (!target) return false;
		if (delay > 0) { delay -= dt; return true; }
		if (!begun) { from = value; begun = true; }
		elapsed += dt;
		float t = Mathf.Clamp01(elapsed / time);
		if (pingPong && ((int)(elapsed / time)) % 2 == 1) t = 1 - (elapsed % time) / time;
		else if (pingPong) t = (elapsed % time) / time;
		value = Vector3.LerpUnclamped(from, to, Ease(ease, t));
		return pingPong || elapsed < time;
	}
}

public static class LeanTween
{
	internal static List<LTDescr> tweens = new List<LTDescr>();
	static GameObject updater;

	class Updater : MonoBehaviour
	{
		void Update() { tweens.RemoveAll(t => !t.Advance(Time.deltaTime)); }
	}

	static LTDescr Add(RectTransform target, Vector3 to, float time, bool scale)
	{
		if (!updater)
		{
			updater = new GameObject("~LeanTween");
			updater.AddComponent<Updater>();
		}
		LTDescr d = new LTDescr { target = target, to = to, time = time, scale = scale };
		tweens.Add(d);
		return d;
	}

	public static LTDescr move(RectTransform rectTrans, Vector3 to, float time) { return Add(rectTrans, to, time, false); }

	public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time) { return Add(rectTrans, to, time, true); }
}
