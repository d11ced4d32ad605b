/*
 * Also runs in the editor. In play mode, enabling it resets the game manager. In edit mode, it
 * finds the grid when unassigned and repositions it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CreateModeNodes : MonoBehaviour
{

	[SerializeField]
	private GameObject modePrefab;

	[SerializeField]
	private UIGrid grid;

	private Transform parent;

	private ModeDB modeDB;

	[ExecuteInEditMode]
	void OnEnable()
	{
		if (Application.isPlaying)
		{
			GameManager.Instance.Reset();
			return;
		}

		if (!grid)
		{
			grid = GetComponentInChildren<UIGrid>();
		}
		parent = grid.transform;
		grid.Reposition();
	}

}
