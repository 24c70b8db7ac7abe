// Stand-in for NGUI 3.x's UIGrid: a plain stand-in. Reposition lays the active children out in child
// order, in cells of 200 x 200 from the grid's origin (x right, y down), maxPerLine to a
// line (0 = one line).
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	const float CellSize = 200f;

	public int maxPerLine = 0;

	public void Reposition()
	{
		int x = 0;
		int y = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = new Vector3(CellSize * x, -CellSize * y, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
