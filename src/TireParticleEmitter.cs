/*
 * The tyre smoke or dust of one surface, kept as state: how many particles were emitted and where
 * and how strongly the last one was. Nothing is drawn.
 */
using UnityEngine;

public class TireParticleEmitter : MonoBehaviour
{
	[HideInInspector]
	public int emitted;
	[HideInInspector]
	public Vector3 lastPosition;
	[HideInInspector]
	public float lastIntensity;

	public void EmitParticle(Vector3 position, float intensity)
	{
		emitted++;
		lastPosition = position;
		lastIntensity = intensity;
	}
}
