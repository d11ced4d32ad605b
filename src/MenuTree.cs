/*
 * Animates a WindowUI in and out and staggers the pop-in of its visible MenuNode children. Open
 * cancels any close still running, sets the window transparent at scale 0.5 or 1.7 and activates
 * it. After 0.2 real seconds it records the nodes the panel can see into effectObjs, prepares
 * them, and fades and scales the window in while those nodes open one at a time. Close fades and
 * scales the window out, then deactivates it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuTree : WindowUI {
    /// <summary>
    /// Set from kucult in Open; when true, the window and its nodes start small and grow into
    /// place.
    /// </summary>
    bool buyult = false;
    MenuNode[] objs;
    List<MenuNode> effectObjs = new List<MenuNode>();

	[SerializeField] bool shouldAnimate = true;
    UIPanel panel;
    Transform _transform;

	const string deactivateFunc = "Deactivate";

    /// <summary>
    /// These are the window's start scales in Open and its end scales in Close: min is used when
    /// growing in or shrinking out, max in the other case.
    /// </summary>
    Vector3 min = new Vector3(0.5f, 0.5f, 0.5f);
    Vector3 max = new Vector3(1.7f, 1.7f, 1.7f);

    public void Open(bool kucult = false, MenuNode _node = null)
    {
        // A close still animating would deactivate the reopened window when it ends, and its
        // tweens would go on fading and scaling it.
        StopAllCoroutines();
        foreach (UITweener tw in GetComponents<UITweener>())
            tw.enabled = false;
        ClearNodes();
        //Menu opening

		if (_transform == null) {
			_transform = transform;
		}

        if (shouldAnimate)
        {
            if (panel == null)
                panel = GetComponent<UIPanel>();

            // DetectVisible needs a UIPanel to test visibility, so one is added if the object has
            // none.
            if (panel == null)
                panel = NGUITools.AddMissingComponent<UIPanel>(gameObject);

            panel.alpha = 0;

            buyult = !kucult;


            if (buyult)
                _transform.localScale = min;
            else
                _transform.localScale = max;
        }

        gameObject.SetActive(true);
        if (shouldAnimate)
            StartCoroutine(OpenPanel(_node, kucult));
    }
   
    IEnumerator OpenPanel(MenuNode _node, bool kucult)
    {
        yield return StartCoroutine(Yielders.WaitForRealSeconds(0.2f));

        //Acilmadan once gorunenleri effectObje olarak recete et
        DetectVisible();

        PrepareNodes(buyult, _node);
        // Fades to full alpha over 0.4 seconds while scaling to 1 over 0.2 seconds; both ignore
        // time scale, as the real-time waits do.
        UITweener tw = TweenAlpha.Begin(gameObject, 0.4f, 1, 0);
        tw.ignoreTimeScale = true;
        UITweener tw2 = TweenScale.Begin(gameObject, 0.2f, Vector3.one);
        tw2.ignoreTimeScale = true;
        StartCoroutine(OpenAnimate(_node));
    }

    void PrepareNodes(bool buyult, MenuNode _node)
    {
        // Moving the clicked node to index 0 makes it open first; this happens only if the node
        // was detected as visible.
        if (_node != null && effectObjs.Contains(_node))
        {
            effectObjs.Remove(_node);
            effectObjs.Insert(0, _node);
        }

        // Passing true includes inactive children, so every node is reset to scale 1 before the
        // visible ones get their start scale.
        objs = GetComponentsInChildren<MenuNode>(true);
        for (int a = 0; a < objs.Length; a++)
        {
            objs[a].Prepare();
        }

        for (int i = 0; i < effectObjs.Count; i++)
        {
            effectObjs[i].Prepare(buyult);
        }
    }

    IEnumerator OpenAnimate(MenuNode _clickedNode)
    {
        yield return StartCoroutine(Yielders.WaitForRealSeconds(0.03f));
      
        for (int i = 0; i < effectObjs.Count; i++)
        {
            effectObjs[i].PlayOpen();

            // Example: with three visible nodes and the clicked node first, the nodes open at
            // 0.03, 0.17 and 0.26 seconds.
            if (effectObjs[i] == _clickedNode) //Eger ben tiklanan isem biraz geciktir
            {
                yield return StartCoroutine(Yielders.WaitForRealSeconds(0.05f));
            }
            yield return StartCoroutine(Yielders.WaitForRealSeconds(0.09f));
        }
    }

    public void Close(bool kucult = false, MenuNode _node = null)
    {
		// Without animation, Close deactivates the window at once and leaves effectObjs unchanged.
		if (!shouldAnimate) {
			Deactivate ();
			return;
		}

        if (_node != null && effectObjs.Contains(_node))
        {
            effectObjs.Remove(_node);
            effectObjs.Insert(0, _node);
        }

        StartCoroutine(CloseAnimate(kucult, _node));
    }

	private void Deactivate()
	{
        gameObject.SetActive(false);
	}

    IEnumerator CloseAnimate(bool kucult, MenuNode _clickedNode)
    {
        Vector3 scale;
        if (kucult)
            scale = min;
        else
            scale = max;

        // The fade to 0 takes 0.2 seconds, and deactivation waits 0.3 seconds, the length of the
        // scale tween.
        TweenAlpha.Begin(gameObject, 0.2f, 0, 0);
        TweenScale.Begin(gameObject, 0.3f, scale);
        yield return StartCoroutine(Yielders.WaitForRealSeconds(0.3f));
        Deactivate();
    }

    void DetectVisible()
    {
        // Unlike in PrepareNodes, inactive children are skipped here, and a node the panel cannot
        // see is removed from effectObjs.
        objs = GetComponentsInChildren<MenuNode>();

        for (int a = 0; a < objs.Length; a++)
        {
            if (panel.IsVisible(objs[a].widget))
                AddEffectObj(objs[a]);
            else
                RemoveEffectObj(objs[a]);
        }
    }

    void AddEffectObj(MenuNode _obj)
    {
        if (!effectObjs.Contains(_obj))
            effectObjs.Add(_obj);
    }

    void RemoveEffectObj(MenuNode _obj)
    {
        if (effectObjs.Contains(_obj))
            effectObjs.Remove(_obj);
    }

    void ClearNodes()
    {
        // A fresh list is created, so nodes recorded during an earlier open are forgotten.
        effectObjs = new List<MenuNode>();
    }
}
