// Stand-in of NGUI (TweenFill): tweens the fill amount of the object's UISprite.
using UnityEngine;

public partial class TweenFill : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UISprite sprite { get { return GetComponent<UISprite>(); } }

	protected override void OnUpdate(float f, bool isFinished)
	{
		sprite.fillAmount = Mathf.Lerp(from, to, f);
	}

	public static TweenFill Begin(GameObject go, float duration, float fill)
	{
		TweenFill comp = Begin<TweenFill>(go, duration, 0f);
		comp.from = comp.sprite.fillAmount;
		comp.to = fill;
		comp.EndIfInstant();
		return comp;
	}
}
