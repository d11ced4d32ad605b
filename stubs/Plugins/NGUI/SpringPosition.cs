// Stand-in of NGUI (SpringPosition): springs the object's local position toward target, closing
// 1 - e^(-strength * dt) of the gap each frame, and switches off once there.
using UnityEngine;

public partial class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update()
	{
		Vector3 pos = Vector3.Lerp(transform.localPosition, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
		if ((target - pos).sqrMagnitude < 0.0001f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = NGUITools.AddMissingComponent<SpringPosition>(go);
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
