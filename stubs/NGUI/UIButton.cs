// Stand-in for NGUI 3.x's UIButtonColor and UIButton: a plain stand-in. The button's colour is the
// widget's colour on tweenTarget (its own object unless set), taken when the button first starts;
// ResetDefaultColor goes back to it. A disabled button shows disabledColor. Clicks are the host's.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;

	protected Color mStartingColor = Color.white;
	protected Color mDefaultColor = Color.white;
	protected UIWidget mWidget;
	protected bool mInitDone = false;

	public Color defaultColor
	{
		get
		{
			if (!mInitDone) OnInit();
			return mDefaultColor;
		}
		set
		{
			if (!mInitDone) OnInit();
			mDefaultColor = value;
			UpdateColor();
		}
	}

	public void Awake()
	{
		if (!mInitDone) OnInit();
	}

	public void ResetDefaultColor()
	{
		defaultColor = mStartingColor;
	}

	protected void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null) mDefaultColor = mWidget.color;
		mStartingColor = mDefaultColor;
	}

	protected virtual void UpdateColor()
	{
		if (mWidget != null) mWidget.color = mDefaultColor;
	}
}

public class UIButton : UIButtonColor
{
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	[SerializeField] protected bool mIsEnabled = true;

	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set
		{
			if (!mInitDone) OnInit();
			mIsEnabled = value;
			UpdateColor();
		}
	}

	protected override void UpdateColor()
	{
		if (mWidget != null) mWidget.color = mIsEnabled ? mDefaultColor : disabledColor;
	}
}
