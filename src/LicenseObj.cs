/*
 * Unity asset wrapping a single License so it can be listed in the license database.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "LicenseObj", menuName = "License Object", order = 9)]
public class LicenseObj : ScriptableObject
{
	public License license = new License();
}
