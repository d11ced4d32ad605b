/*
 * Scale tweens for a single menu item, which MenuTree resets, prepares and opens one after
 * another. Prepare sets a starting scale, PlayOpen tweens back to 1 over 0.3 seconds, and
 * PlayClose tweens to 0.7 or 1.22.
 */
using UnityEngine;

public class MenuNode : MonoBehaviour {
    private UIWidget m_widget;
    private GameObject m_go;
    private Transform m_trans;

    private Vector3 openedScale = new Vector3(1, 1, 1);
    private Vector3 shrunkScale = new Vector3(0.7f, 0.7f, 0.7f);
    private Vector3 enlargedScale = new Vector3(1.22f, 1.22f, 1.22f);

    public UIWidget widget {
        get{
            if(m_widget == null)
                m_widget = GetComponent<UIWidget>();
            return m_widget;
        }
    }

    GameObject _gameObject {
        get{
            if(m_go == null)
                m_go = gameObject;
            return m_go;
        }
    }
    Transform _transform {
        get{
            if(m_trans == null)
                m_trans = transform;
            return m_trans;
        }
    }

    public void PlayOpen() {
        TweenScale.Begin(gameObject, 0.3f, openedScale);
    }

    /// <summary>
    /// removeFromHistory shrinks the item to 0.7, otherwise it grows to 1.22.
    /// </summary>
    public void PlayClose(bool removeFromHistory) {
        Vector3 tmpScale;
        if (removeFromHistory)
            tmpScale = shrunkScale;
        else
            tmpScale = enlargedScale;

        TweenScale.Begin(gameObject, 0.3f, tmpScale);
    }

    /// <summary>
    /// With enlarge true the item starts shrunk at 0.7, so PlayOpen grows it to 1; with false it
    /// starts at 1.22 and settles down to 1.
    /// </summary>
    public void Prepare(bool enlarge) {
        if (enlarge)
            _transform.localScale = shrunkScale;
        else
            _transform.localScale = enlargedScale;
    }

    /// <summary>
    /// Resets the item to full size without a tween. MenuTree calls it on every child before
    /// preparing the visible ones.
    /// </summary>
    public void Prepare() {
        _transform.localScale = Vector3.one;
    }
}
