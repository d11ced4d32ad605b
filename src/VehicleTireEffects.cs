/*
 * Tyre marks and tyre smoke for a car: every frame each grounded wheel that slides sideways more
 * than minSlip leaves a mark on its surface's TireMarksRenderer and emits on its
 * TireParticleEmitter (both from the GroundMaterial the controller found under the wheel). Marks
 * of one wheel chain into a trail until it stops sliding. VehicleCamera disables the component in
 * the cockpit view.
 */
using UnityEngine;

public class VehicleTireEffects : MonoBehaviour
{
	[SerializeField]
	private float minSlip = 0.3f;
	[SerializeField]
	private float maxSlip = 1.5f;

	private VehicleController vehicleController;
	// One trail end per wheel; the controller always has four.
	private int[] lastMarks = { -1, -1, -1, -1 };

	void Awake()
	{
		vehicleController = GetComponent<VehicleController>();
	}

	/// <summary>
	/// Intensity runs from 0 at minSlip to 1 at maxSlip.
	/// </summary>
	public void CustomUpdate()
	{
		if (!enabled)
			return;

		WheelData[] wheels = vehicleController.wheelData;
		for (int i = 0; i < wheels.Length; i++)
		{
			WheelData wd = wheels[i];
			GroundMaterial ground = wd.groundMaterial;
			float slip = Mathf.Abs(wd.hit.sidewaysSlip);
			if (!wd.grounded || ground == null || slip < minSlip)
			{
				lastMarks[i] = -1;
				continue;
			}

			float intensity = Mathf.InverseLerp(minSlip, maxSlip, slip);
			if (ground.marksRenderer != null)
				lastMarks[i] = ground.marksRenderer.AddMark(wd.hit.point, wd.hit.normal, intensity, lastMarks[i]);
			if (ground.particleEmitter != null)
				ground.particleEmitter.EmitParticle(wd.hit.point, intensity);
		}
	}

	void OnDisable()
	{
		for (int i = 0; i < lastMarks.Length; i++)
		{
			lastMarks[i] = -1;
		}
	}
}
