/*
 * Holds a title label and an image texture for a game entry, with a cached lookup of the nearest
 * parent UIGrid.
 */
using UnityEngine;

public class NewGameNode : MonoBehaviour
{
    [SerializeField]
    UILabel title;

    [SerializeField]
    UITexture image;

    UIGrid m_grid;
    UIGrid grid
    {
        get
        {
            if (m_grid == null)
                m_grid = GetComponentInParent<UIGrid>();
            return m_grid;
        }
    }


    void OnEnable()
    {
    }


 
}
