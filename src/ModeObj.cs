/*
 * Unity asset wrapping one ModeCore so it can be listed in the modes database.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "ModeObj", menuName = "Mode Object", order = 7)]
public class ModeObj : ScriptableObject
{
	public ModeCore modeCore = new ModeCore();
}
