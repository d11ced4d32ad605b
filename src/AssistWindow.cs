/*
 * Show stores a callback and opens the MenuTree; Apply later runs it, or hides this object when
 * none was stored.
 */
using System;
using UnityEngine;

public class AssistWindow : MonoBehaviour
{
	private Action action;

	public void Show(Action m_action)
	{
		action = m_action;
		GetComponent<MenuTree>().Open();
	}

	public void Apply()
	{
		if (action != null)
		{
			action();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
