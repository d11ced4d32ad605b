/*
 * On/off switch that a tap flips and a mostly horizontal drag sets by direction. Each change
 * tweens fill and thumb to the new state and plays the matching clip. Subclasses read active after
 * calling the base methods.
 */
using UnityEngine;

public class UISwitchButton : MonoBehaviour, ISwitchButton
{
    [SerializeField]
    private UISprite filledBg;

    [SerializeField]
    private Transform thumb;

    [SerializeField]
    private float thumbXopen = 820f;

    [SerializeField]
    private float thumbXclosed = 717f;

    [SerializeField]
    private AudioClip onClip;

    [SerializeField]
    private AudioClip offClip;

    [HideInInspector]
    public float sign;

    private Vector3 dragDelta;

    [HideInInspector]
    public bool active = true;

    private PlayUISound m_sound;
    private PlayUISound sound
    {
        get
        {
            if (m_sound == null)
            {
                m_sound = GetComponent<PlayUISound>();
            }
            return m_sound;
        }
    }
    void PlaySound()
    {
        // Silent unless the sound component and both clips are present.
        if (sound == null || offClip == null || onClip == null) { return; }
        sound.audioClip = active ? onClip : offClip;
        sound.PlayIfCan();
    }

    public virtual void OnClick()
    {
        // A drag stored by OnDragEnd decides by direction: sign +1 turns the switch on and -1
        // turns it off. A plain tap, with no delta, flips it.
        if (Mathf.Abs(dragDelta.x) > 0f)
        {
            active = sign > 0f;
        }
        else if (Mathf.Abs(dragDelta.y) == 0f)
        {
            active = !active;
        }

        SetState();

       
		PlaySound();
    }

    public virtual void Start()
    {
        SetState();
    }

    public void SetState()
    {
        Vector3 open = new Vector3(thumbXopen, 0, 0);
        Vector3 close = new Vector3(thumbXclosed, 0, 0);
        // With the default values, on means fill 1 and thumb x 820, and off means fill 0 and x
        // 717, each over 0.1 s.
        float filledValue = active ? 1 : 0;
        TweenFill.Begin(filledBg.gameObject, 0.1f, filledValue);
            

        Vector3 pos = active ? open : close;
        TweenPosition.Begin(thumb.gameObject, 0.1f, pos);

        // Clearing the delta makes the next plain tap a toggle again.
        dragDelta = Vector3.zero;
    }

    public virtual void OnDragEnd()
    {

        Vector3 totalDelta = UICamera.currentTouch.totalDelta;
        // The touch delta is rotated back by the switch's rotation, so a rotated switch still reads
        // drags along its own axis.
        Vector3 dragDir = Quaternion.Inverse(transform.rotation) * totalDelta;

        // Only drags with more horizontal than vertical travel count. A local delta of (30, 10)
        // gives sign +1 and turns the switch on.
        if (Mathf.Abs(dragDir.x) > 0f && Mathf.Abs(dragDir.x) > Mathf.Abs(dragDir.y))
        {
            dragDelta = dragDir;
            sign = Mathf.Sign(dragDir.x);
            OnClick();
        }
    }
}
