// Stand-in of NGUI (TweenAlpha): tweens the alpha of the object's UIRect (widget or panel), else its
// SpriteRenderer, else its renderer's material, else the first UIRect below it.
using UnityEngine;

public partial class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	bool mCached;
	UIRect mRect;
	SpriteRenderer mSprite;
	Material mMaterial;

	void Cache()
	{
		if (mCached)
			return;
		mCached = true;
		mRect = GetComponent<UIRect>();
		mSprite = GetComponent<SpriteRenderer>();
		if (mRect == null && mSprite == null)
		{
			Renderer r = GetComponent<Renderer>();
			if (r != null)
				mMaterial = r.material;
			if (mMaterial == null)
				mRect = GetComponentInChildren<UIRect>();
		}
	}

	float value
	{
		get
		{
			Cache();
			if (mRect != null) return mRect.alpha;
			if (mSprite != null) return mSprite.color.a;
			return mMaterial != null ? mMaterial.color.a : 1f;
		}
		set
		{
			Cache();
			if (mRect != null)
			{
				mRect.alpha = value;
			}
			else if (mSprite != null)
			{
				Color c = mSprite.color;
				c.a = value;
				mSprite.color = c;
			}
			else if (mMaterial != null)
			{
				Color c = mMaterial.color;
				c.a = value;
				mMaterial.color = c;
			}
		}
	}

	protected override void OnUpdate(float f, bool isFinished)
	{
		value = Mathf.Lerp(from, to, f);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration, delay);
		comp.from = comp.value;
		comp.to = alpha;
		comp.EndIfInstant();
		return comp;
	}
}
