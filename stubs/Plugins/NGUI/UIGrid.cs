// Stand-in of NGUI (UIGrid): lays its children out in their order, cellWidth apart along the arrangement
// and cellHeight apart down the lines (maxPerLine a line, 0 = one line); inactive children are skipped
// when hideInactive. It lays out at Start, on Reposition(), and at the Update after repositionNow is set.
using UnityEngine;

public partial class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	bool mReposition;

	public bool repositionNow
	{
		get { return mReposition; }
		set
		{
			if (value)
			{
				mReposition = true;
				enabled = true;
			}
		}
	}

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (mReposition)
			Reposition();
	}

	public void Reposition()
	{
		mReposition = false;
		Transform self = transform;
		int along = 0, line = 0;
		for (int i = 0; i < self.childCount; i++)
		{
			Transform child = self.GetChild(i);
			if (hideInactive && !child.gameObject.activeSelf)
				continue;
			float z = child.localPosition.z;
			child.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * along, -cellHeight * line, z)
				: new Vector3(cellWidth * line, -cellHeight * along, z);
			if (maxPerLine > 0 && ++along >= maxPerLine)
			{
				along = 0;
				line++;
			}
			else if (maxPerLine <= 0)
			{
				along++;
			}
		}
	}
}
