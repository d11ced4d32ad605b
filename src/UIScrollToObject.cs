/*
 * After a 1.1-second delay, springs this object's x to the negative of the chosen child's local x,
 * keeping y, then clears the request.
 */
using UnityEngine;
using System.Collections;

public class UIScrollToObject : MonoBehaviour
{
    private Transform obj;
    private int index = -1;

    /// <summary>
    /// Start reads index only once, after its delay, so calls made after that have no effect.
    /// </summary>
    public void ScrollTo(int m_index = -1)
    {
        index = m_index;
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1.1f);
        if (index != -1 && this.transform.childCount > index)
        {
            obj = this.transform.GetChild(index);
        }
        if (obj == null)
        {
            yield break;
        }
        SpringPosition.Begin(this.gameObject,
            new Vector3(-obj.localPosition.x, this.transform.localPosition.y, 0), 8f);
        obj = null;
        index = -1;
    }
}
