/*
 * The tyre marks left on one surface, kept as MarkPoints in a ring of maxMarks entries: when it is
 * full the oldest mark is overwritten. Each mark remembers the index of the mark before it in the
 * same trail (-1 starts a trail). Nothing is drawn.
 */
using UnityEngine;

public class TireMarksRenderer : MonoBehaviour
{
	[SerializeField]
	private int maxMarks = 1024;

	[HideInInspector]
	public MarkPoint[] marks;
	[HideInInspector]
	public int markCount;

	private int nextIndex;

	void Awake()
	{
		marks = new MarkPoint[maxMarks];
	}

	/// <summary>
	/// Returns the new mark's index, which the caller passes back as lastIndex to continue the trail.
	/// </summary>
	public int AddMark(Vector3 pos, Vector3 normal, float intensity, int lastIndex)
	{
		MarkPoint mark = new MarkPoint();
		mark.pos = pos;
		mark.normal = normal;
		mark.intensity = intensity;
		mark.lastIndex = lastIndex;

		int index = nextIndex;
		marks[index] = mark;
		nextIndex = (nextIndex + 1) % marks.Length;
		markCount++;
		return index;
	}
}
