// Stand-in for NGUI 3.x's TweenPosition, TweenScale and TweenAlpha: a plain stand-in on their base,
// UITweener. While enabled, a tween goes from `from` to `to` (forward) or back (reverse) over `duration`
// seconds of real time, so it also plays while the game is paused, setting its object's local position,
// local scale, or the alpha of the UIWidget or UIPanel on it; at the end it disables itself.
// ResetToBeginning puts it at the start of the way it plays.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	// 0 at `from`, 1 at `to`.
	float done;
	bool backward;
	float lastTime;

	public void OnEnable()
	{
		lastTime = Time.realtimeSinceStartup;
	}

	public void Update()
	{
		float now = Time.realtimeSinceStartup;
		float step = duration > 0f ? (now - lastTime) / duration : 1f;
		lastTime = now;
		done = Mathf.Clamp01(backward ? done - step : done + step);
		Set(done);
		if (done == (backward ? 0f : 1f)) enabled = false;
	}

	public void PlayForward()
	{
		backward = false;
		enabled = true;
	}

	public void PlayReverse()
	{
		backward = true;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		done = backward ? 1f : 0f;
		Set(done);
	}

	protected abstract void Set(float t);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Set(float t)
	{
		transform.localPosition = Vector3.Lerp(from, to, t);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Set(float t)
	{
		transform.localScale = Vector3.Lerp(from, to, t);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Set(float t)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, t);
	}
}
