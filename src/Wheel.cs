/*
 * Pairs a wheel's physics collider with the transform of its visible mesh.
 */
using UnityEngine;

[System.Serializable]
public class Wheel
{
	public WheelCollider wheelCollider;

	public Transform wheelMeshTransform;
}
