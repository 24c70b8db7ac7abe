// Stand-in for NGUI 3.x's UIButton: a plain stand-in. The button starts with the colour of the widget on
// its object (white without one), taken when it wakes or is first used; defaultColor sets the colour and
// shows it on that widget, ResetDefaultColor goes back to the starting colour. isEnabled is the switch the
// game sets (and false while the component is disabled). Clicks are the host's.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	[SerializeField] bool switchedOn = true;
	Color startColor = Color.white;
	Color color = Color.white;
	bool colorTaken;

	public bool isEnabled
	{
		get { return enabled && switchedOn; }
		set { switchedOn = value; }
	}

	public Color defaultColor
	{
		get
		{
			TakeColor();
			return color;
		}
		set
		{
			TakeColor();
			color = value;
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null) widget.color = value;
		}
	}

	public void Awake()
	{
		TakeColor();
	}

	public void ResetDefaultColor()
	{
		defaultColor = startColor;
	}

	void TakeColor()
	{
		if (colorTaken) return;
		colorTaken = true;
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) startColor = widget.color;
		color = startColor;
	}
}
