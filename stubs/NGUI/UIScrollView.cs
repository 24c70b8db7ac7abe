// Stand-in for NGUI 3.x's UIScrollView: a plain stand-in. While not dragged (isDragging is set by the
// host), each LateUpdate moves the view by currentMomentum and spends it; ResetPosition puts the view
// back where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public Vector3 currentMomentum = Vector3.zero;

	private Vector3 mStartPosition;
	private bool mStartKept = false;

	public bool isDragging { get; set; }

	public void Awake()
	{
		KeepStart();
	}

	public void LateUpdate()
	{
		KeepStart();
		if (!isDragging)
		{
			transform.localPosition += currentMomentum;
			currentMomentum = Vector3.zero;
		}
	}

	public void ResetPosition()
	{
		KeepStart();
		transform.localPosition = mStartPosition;
		currentMomentum = Vector3.zero;
	}

	private void KeepStart()
	{
		if (!mStartKept)
		{
			mStartKept = true;
			mStartPosition = transform.localPosition;
		}
	}
}
