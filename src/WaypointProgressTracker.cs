/*
 * Tracks an AI car's progress around a looped route and moves a target transform ahead of it for
 * the car to steer at. Set builds the route from the level's waypoints, starting at startIndex,
 * and hands it to the circuit; after one second Setted zeroes progress. CustomUpdate must be
 * called every frame and keeps retrying Set until it succeeds. In smooth mode the target sits a
 * speed-scaled distance ahead along the route. In point-to-point mode it moves to the next
 * waypoint once the car comes within the threshold.
 */
using UnityEngine;

public class WaypointProgressTracker : MonoBehaviour
{
	public enum ProgressStyle
	{
		SmoothAlongRoute,
		PointToPoint
	}

	public bool debug;

	public bool setted;

	private int maxTry = 200;

	[SerializeField] private System.Collections.Generic.List<Transform> ways;

	[SerializeField]
	private WaypointCircuit circuit;

	[SerializeField]
	private ProgressStyle progressStyle;

	[SerializeField]
	private float lookAheadForTargetOffset = 6f;

	[SerializeField]
	private float lookAheadForTargetFactor = 0.6f;

	[SerializeField]
	private float lookAheadForSpeedOffset = 6f;

	[SerializeField]
	private float lookAheadForSpeedFactor = 0.6f;

	[SerializeField]
	private float pointToPointThreshold = 4f;

	public Transform target;

	private float progressDistance;

	private int progressNum;

	private Vector3 lastPosition;

	private float speed;

	private Transform m_transform;

	private VehicleAIControl aiController;

	private float deltaTime;

	private int startIndex;

	public WaypointCircuit.RoutePoint targetPoint { get; private set; }

	public WaypointCircuit.RoutePoint speedPoint { get; private set; }

	public WaypointCircuit.RoutePoint progressPoint { get; private set; }

	private Transform myTransform
	{
		get
		{
			if (m_transform == null)
			{
				m_transform = transform;
			}
			return m_transform;
		}
	}

	public void Set(int startId)
	{
		startIndex = startId;
		Set();
	}

	public void Set()
	{
		setted = false;

		var circuitObj = GameObject.FindGameObjectWithTag("WaypointCircuit");
		if ( !circuitObj )
		{
			setted = false;
			return;
		}
		circuit = circuitObj.GetComponent<WaypointCircuit>();
		deltaTime = 0f;
		Reset();
		ways = new System.Collections.Generic.List<Transform>();
		// A start index of -1 means start from the first waypoint, and an index past the end also
		// falls back to 0.
		if (startIndex == -1)
		{
			startIndex = 0;
		}
		int i = startIndex;
		if (i >= LevelManager.Instance.waypoints.Length)
		{
			i = 0;
		}
		maxTry = LevelManager.Instance.waypoints.Length+1;
		// Walks forward from the start index, wrapping to 0, and closes the loop by adding
		// waypoint 0 a second time. For example, with 4 waypoints and start 2 it builds 2,3,0,1,0,
		// which uses exactly the Length+1 iterations allowed.
		while (maxTry > 0)
		{
			maxTry--;
			if (i == -1)
			{
				i = 0;
			}
			if (i == 0 && ways.Contains(LevelManager.Instance.waypoints[i]))
			{
				ways.Add(LevelManager.Instance.waypoints[i]);
				break;
			}
			ways.Add(LevelManager.Instance.waypoints[i]);
			i++;
			if (i >= LevelManager.Instance.waypoints.Length)
			{
				i = 0;
			}
        }

		if (debug)
		{
			foreach (Transform waypoint in ways)
			{
				Debug.Log(waypoint.name);
			}
		}
		circuit.CreatePath(this, ways);
		setted = true;
		// After one second Setted resets progressDistance and progressNum.
		Invoke("Setted", 1f);
	}

	private void Setted()
	{
		Refreshed();
		progressNum = 0;
	}

	public void CustomUpdate()
	{
		// Set is retried each frame until an object tagged WaypointCircuit exists.
		if (!this.setted)
		{
			this.Set();
			return;
		}
		if (!enabled || !circuit || !target || !this.setted)
		{
			deltaTime = 0f;
			lastPosition = myTransform.position;
			return;
		}
		if (progressStyle == ProgressStyle.SmoothAlongRoute)
		{
			if (deltaTime > 0f)
			{
				// Speed is the distance moved since the last frame divided by that frame's
				// deltaTime, blended by deltaTime. For example, 0.5 units in 0.02 s gives 25
				// units/s, and speed moves 2% toward that value.
				speed = Mathf.Lerp(speed, Mathf.Sqrt((lastPosition - myTransform.position).sqrMagnitude) / deltaTime, deltaTime);
			}
			// The look-ahead is offset plus factor times speed. At speed 20 the target sits 6 +
			// 0.6 * 20 = 18 units ahead along the route.
			target.position = circuit.GetRoutePoint(this, progressDistance + lookAheadForTargetOffset + lookAheadForTargetFactor * speed).position;
			target.rotation = Quaternion.LookRotation(circuit.GetRoutePoint(this, progressDistance + lookAheadForSpeedOffset + lookAheadForSpeedFactor * speed).direction);
			progressPoint = circuit.GetRoutePoint(this, progressDistance);
			Vector3 toProgressPoint = progressPoint.position - myTransform.position;
			// A negative dot product means the progress point is already behind the car. Progress
			// then advances by half the gap, so it catches up over several frames.
			if (Vector3.Dot(toProgressPoint, progressPoint.direction) < 0f)
			{
				progressDistance += Mathf.Sqrt(toProgressPoint.sqrMagnitude) * 0.5f;
			}
			lastPosition = myTransform.position;
		}
		else
		{
			// Squared distances are compared to avoid a square root. A threshold of 4 switches
			// waypoints within 16 squared units.
			if ((target.position - myTransform.position).sqrMagnitude < pointToPointThreshold * pointToPointThreshold)
			{
				progressNum = (progressNum + 1) % circuit.Waypoints(this).Length;
			}
			target.position = circuit.Waypoints(this)[progressNum].position;
			target.rotation = circuit.Waypoints(this)[progressNum].rotation;
			progressPoint = circuit.GetRoutePoint(this, progressDistance);
			Vector3 toProgressPoint = progressPoint.position - myTransform.position;
			if (Vector3.Dot(toProgressPoint, progressPoint.direction) < 0f)
			{
				progressDistance += Mathf.Sqrt(toProgressPoint.sqrMagnitude);
			}
			lastPosition = myTransform.position;
		}
		// Stored for the next frame's speed estimate. It stays 0 after a skipped frame, so no
		// speed update happens from a stale position.
		deltaTime = Time.deltaTime;
	}

	/// <summary>
	/// Does nothing until a circuit is found. In point-to-point mode it puts the target back on the
	/// first waypoint.
	/// </summary>
	public void Reset()
	{
		if (!circuit)
		{
			return;
		}
		progressDistance = 0f;
		progressNum = 0;
		lastPosition = myTransform.position;
		if (progressStyle == ProgressStyle.PointToPoint)
		{
			target.position = circuit.Waypoints(this)[progressNum].position;
			target.rotation = circuit.Waypoints(this)[progressNum].rotation;
		}
	}

	public void Refreshed()
	{
		progressDistance = 0f;
		lastPosition = myTransform.position;
	}

	public Vector3 RoutePosition
	{
		get
		{
			return circuit.GetRoutePosition(this, progressDistance);
		}
	}

	public Vector3 targetPosition
	{
		get
		{
			return target.position;
		}
	}

	public float targetAngle
	{
		get
		{
			Vector3 localTarget = myTransform.InverseTransformPoint(target.position);
			// Returns a signed angle in degrees, positive when the target lies to the car's right.
			return Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;
		}
	}

	public Quaternion lookRot
	{
		get {
			// Faces along the route direction 15 units past the current progress.
			return Quaternion.LookRotation(circuit.GetRoutePoint(this, progressDistance + 15f).direction);
		}
	}

	private void OnDrawGizmos()
	{
		if ( Application.isPlaying )
		{
			// Any exception, for example from an unassigned target, is ignored so gizmo drawing
			// carries on.
			try
			{
				Gizmos.color = Color.green;
				Gizmos.DrawLine(myTransform.position, target.position);
				Gizmos.DrawWireSphere(RoutePosition, 1f);
				Gizmos.color = Color.yellow;
				Gizmos.DrawLine(target.position, target.position + target.forward);
			}
			catch
			{

			}
		}
	}
}
