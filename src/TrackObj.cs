/*
 * Unity asset wrapping one Track, with a private atlas and sprite name that are serialized but
 * hidden from the inspector.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "TrackObj", menuName = "Track Object", order = 1)]
public class TrackObj : ScriptableObject
{
	[HideInInspector]
	[SerializeField]
	private UIAtlas mAtlas;
	
	[HideInInspector]
	[SerializeField]
	private string mSpriteName;

	public Track m_track = new Track();
}
