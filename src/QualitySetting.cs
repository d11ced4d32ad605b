/*
 * Serializable record of a quality level, a shadow flag and a two-slot material array.
 */
using System;
using UnityEngine;

[Serializable]
public class QualitySetting {
	public GraphicQuality graphicQuality;
	public bool shadowActive;
	public Material[] materials = new Material[2];
}
