/*
 * In the editor, each validation gives every child UIButton, inactive ones included, a PlayUISound
 * that plays this clip.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour
{
	[SerializeField] AudioClip clip;

    private void OnValidate()
    {
		var buttons = GetComponentsInChildren<UIButton>(true);
        foreach (var item in buttons)
        {
			var playSound = NGUITools.AddMissingComponent<PlayUISound>(item.gameObject);
			playSound.audioClip = this.clip;
        }
    }
}
