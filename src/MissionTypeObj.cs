/*
 * Unity asset that pairs a MissionType value with a menu atlas and sprite name hidden from the
 * inspector.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "MissionTypeObj", menuName = "Mission Type Object", order = 1)]
public class MissionTypeObj : ScriptableObject
{
	public MissionType type;
	
	[HideInInspector]
	public UIAtlas menuAtlas;

	[HideInInspector]
	public string menuSpriteName;
}
