// Stand-in of NGUI (TweenColor): tweens the colour of the object's UIWidget, else its SpriteRenderer,
// else its renderer's material, else its Light, else the first UIWidget below it.
using UnityEngine;

public partial class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	bool mCached;
	UIWidget mWidget;
	SpriteRenderer mSprite;
	Material mMaterial;
	Light mLight;

	void Cache()
	{
		if (mCached)
			return;
		mCached = true;
		mWidget = GetComponent<UIWidget>();
		if (mWidget != null) return;
		mSprite = GetComponent<SpriteRenderer>();
		if (mSprite != null) return;
		Renderer r = GetComponent<Renderer>();
		if (r != null)
		{
			mMaterial = r.material;
			return;
		}
		mLight = GetComponent<Light>();
		if (mLight == null)
			mWidget = GetComponentInChildren<UIWidget>();
	}

	Color value
	{
		get
		{
			Cache();
			if (mWidget != null) return mWidget.color;
			if (mSprite != null) return mSprite.color;
			if (mMaterial != null) return mMaterial.color;
			if (mLight != null) return mLight.color;
			return Color.black;
		}
		set
		{
			Cache();
			if (mWidget != null) mWidget.color = value;
			else if (mSprite != null) mSprite.color = value;
			else if (mMaterial != null) mMaterial.color = value;
			else if (mLight != null) mLight.color = value;
		}
	}

	protected override void OnUpdate(float f, bool isFinished)
	{
		value = Color.Lerp(from, to, f);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = Begin<TweenColor>(go, duration, 0f);
		comp.from = comp.value;
		comp.to = color;
		comp.EndIfInstant();
		return comp;
	}
}
