// Stand-in for NGUI 3.x's UITweener, TweenPosition, TweenScale and TweenAlpha: a plain stand-in. While
// enabled, Update moves the factor toward its end (1 forward, 0 reverse) by delta / duration, applies
// from..to at that factor to the object (local position, local scale, or the alpha of its UIWidget or
// UIPanel), and disables itself at the end. It runs in real time, so it also plays while the game is paused.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	protected float mFactor = 0f;
	protected float mDirection = 1f;
	private float mLastTime;

	public void OnEnable()
	{
		mLastTime = Time.realtimeSinceStartup;
	}

	public void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = now - mLastTime;
		mLastTime = now;
		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
		bool done = mDirection > 0f ? mFactor >= 1f : mFactor <= 0f;
		mFactor = mFactor < 0f ? 0f : (mFactor > 1f ? 1f : mFactor);
		OnUpdate(mFactor);
		if (done) enabled = false;
	}

	public void PlayForward()
	{
		mDirection = 1f;
		enabled = true;
	}

	public void PlayReverse()
	{
		mDirection = -1f;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = from * (1f - factor) + to * factor;
	}
}
