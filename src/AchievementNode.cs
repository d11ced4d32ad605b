/*
 * Fills one achievement row. The title, icon atlas and sprite name come straight from the
 * Achievement, while the completed flag chooses the description text, the optional locked and
 * completed icons, and the widget's opacity.
 */
using UnityEngine;

public class AchievementNode : MonoBehaviour {
    [SerializeField]
    UISprite icon;
    [SerializeField]
    UILabel title;
    [SerializeField]
    UILabel description;
    [SerializeField]
    GameObject lockedIcon;
    [SerializeField]
    GameObject completedIcon;

    UIWidget m_self;

    UIWidget self {
        get {
            if (m_self == null)
                m_self = GetComponent<UIWidget>();
            return m_self;
        }
    }

    public void Set(Achievement achievement) {
        title.text = achievement.title;

        // Incomplete achievements stay visible but are drawn at half opacity.
        self.alpha = achievement.completed ? 1f : 0.5f;

        // Both icon objects are optional, and each is null-checked, so a prefab can omit either
        // one.
        if(lockedIcon != null)
            lockedIcon.SetActive(!achievement.completed);

        if (completedIcon != null)
            completedIcon.SetActive(achievement.completed);
        

        if (achievement.completed)
            description.text = achievement.description;
        else
            description.text = achievement.unachievedDescription;

        icon.atlas = achievement.atlas;
        icon.spriteName = achievement.spritename;
    }

}
