// Stand-in for NGUI 3.x's UIPanel and UIRoot: plain stand-ins keeping the panel's alpha (0..1) and the
// root's manual height.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] protected float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}
