/*
 * Unity asset that wraps one Season, together with an atlas and sprite name hidden from the
 * inspector.
 */
using System;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "SeasonObj", menuName = "Season Object", order = 5)]
public class CareerSeasonObj : ScriptableObject
{
	[HideInInspector]
	public UIAtlas mAtlas;
	[HideInInspector]
	public string mSpriteName;

	public Season season = new Season();
}
