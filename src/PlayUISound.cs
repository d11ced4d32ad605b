/*
 * Plays an NGUI sound for one chosen UI event, gated by canPlay: the component must be enabled,
 * any UIButton on the object must be enabled, and the game's uiSound option must be on unless
 * neverSilent is set. The OnEnable and OnDisable triggers play without consulting canPlay.
 */
using UnityEngine;

public class PlayUISound : MonoBehaviour
{
	private UIButton m_btn;
	
	public AudioClip audioClip;
	[Range(0f, 1f)]
	public float volume = 1f;
	[Range(0f, 2f)]
	public float pitch = 1f;
	public UIPlaySound.Trigger trigger;

	/// <summary>
	/// Skips only the uiSound option; the enabled checks still apply.
	/// </summary>
	[SerializeField] private bool neverSilent;

	/// <summary>
	/// Last hover or press state, shared by OnHover and OnPress; it only changes when the trigger
	/// matches, so a repeated state plays nothing.
	/// </summary>
	private bool mIsOver = false;

	UIButton btn
	{
		get
		{
			if (m_btn == null)
			{
				m_btn = GetComponent<UIButton> ();
			}
			return m_btn;
		}
	}
	


	bool canPlay
	{
		get
		{
			if (!enabled)
			{
				return false;
			}
			if (btn != null && !btn.isEnabled)
			{
				return false;
			}
			if (neverSilent)
			{
				return true;
			}
			// With no GameManager instance the option is not checked and the sound plays.
			if (GameManager.Instance != null && !GameManager.Instance.options.uiSound)
			{
				return false;
			}
			return true;
		}
	}

	void OnEnable ()
	{
		if (trigger == UIPlaySound.Trigger.OnEnable)
        {
            NGUITools.PlaySound(audioClip, volume, pitch);
        }
	}

	void OnDisable ()
	{
		if (trigger == UIPlaySound.Trigger.OnDisable)
		{
            NGUITools.PlaySound(audioClip, volume, pitch);
        }
	}

	void OnHover (bool isOver)
	{
		if (trigger == UIPlaySound.Trigger.OnMouseOver)
		{
			if (mIsOver == isOver)
			{
				return;
			}
			mIsOver = isOver;
		}
		if (canPlay)
		{
			if ((isOver && trigger == UIPlaySound.Trigger.OnMouseOver) || (!isOver && trigger == UIPlaySound.Trigger.OnMouseOut))
			{
                NGUITools.PlaySound(audioClip, volume, pitch);
            }
		}
	}

	void OnPress (bool isPressed)
	{
		if (trigger == UIPlaySound.Trigger.OnPress)
		{
			if (mIsOver == isPressed)
			{
				return;
			}
			mIsOver = isPressed;
		}
		if (canPlay)
		{
			if ((isPressed && trigger == UIPlaySound.Trigger.OnPress) || (!isPressed && trigger == UIPlaySound.Trigger.OnRelease))
			{
                NGUITools.PlaySound(audioClip, volume, pitch);
            }
		}
	}

	void OnClick ()
	{
		if (canPlay && trigger == UIPlaySound.Trigger.OnClick)
		{
            NGUITools.PlaySound(audioClip, volume, pitch);
        }
	}

	void OnSelect (bool isSelected)
	{
		if (canPlay)
		{
			// A controller selection counts as hovering, and a deselection always counts as
			// hover-out.
			if (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller)
			{
				OnHover(isSelected);
			}
		}
	}

    /// <summary>
    /// Lets other code play this clip on demand under the same canPlay rules.
    /// </summary>
    public void PlayIfCan()
    {
		if (canPlay)
        {
            NGUITools.PlaySound(audioClip, volume, pitch);
        }
    }
}
