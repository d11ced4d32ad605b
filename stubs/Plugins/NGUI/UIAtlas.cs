// Stand-in of NGUI (UIAtlas, UISpriteData): an atlas is the list of its sprites' names; no images.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public BetterList<string> GetListOfSprites()
	{
		var names = new BetterList<string>();
		foreach (UISpriteData sprite in spriteList)
			names.Add(sprite.name);
		return names;
	}
}

[Serializable]
public partial class UISpriteData
{
	public string name;
}
