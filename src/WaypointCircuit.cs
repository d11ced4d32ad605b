/*
 * The route through the track's waypoints, kept per WaypointProgressTracker: each tracker hands
 * over its own ordered waypoints (CreatePath) and then asks for points along that route by
 * distance. The route is a closed loop of straight segments between the waypoint positions taken
 * when the path is created; a distance past the end wraps round to the start.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaypointCircuit : MonoBehaviour
{
	public struct RoutePoint
	{
		public Vector3 position;
		public Vector3 direction;

		public RoutePoint(Vector3 position, Vector3 direction)
		{
			this.position = position;
			this.direction = direction;
		}
	}

	private class Route
	{
		public Transform[] waypoints;
		public Vector3[] points;
		public float[] distances;
		public float length;
	}

	private Dictionary<WaypointProgressTracker, Route> routes = new Dictionary<WaypointProgressTracker, Route>();

	/// <summary>
	/// Replaces the tracker's route. distances[i] is the distance along the route to points[i]; the
	/// last point repeats the first, which closes the loop.
	/// </summary>
	public void CreatePath(WaypointProgressTracker tracker, List<Transform> ways)
	{
		Route route = new Route();
		route.waypoints = ways.ToArray();
		route.points = new Vector3[ways.Count + 1];
		route.distances = new float[ways.Count + 1];
		for (int i = 0; i < ways.Count; i++)
		{
			route.points[i] = ways[i].position;
		}
		route.points[ways.Count] = route.points[0];

		float total = 0f;
		for (int i = 1; i < route.points.Length; i++)
		{
			total += Vector3.Distance(route.points[i - 1], route.points[i]);
			route.distances[i] = total;
		}
		route.length = total;
		routes[tracker] = route;
	}

	public Transform[] Waypoints(WaypointProgressTracker tracker)
	{
		return routes[tracker].waypoints;
	}

	public Vector3 GetRoutePosition(WaypointProgressTracker tracker, float dist)
	{
		Route route = routes[tracker];
		dist = dist % route.length;
		if (dist < 0f)
			dist += route.length;

		int i = 1;
		while (route.distances[i] < dist)
		{
			i++;
		}
		float t = Mathf.InverseLerp(route.distances[i - 1], route.distances[i], dist);
		return Vector3.Lerp(route.points[i - 1], route.points[i], t);
	}

	/// <summary>
	/// The direction is toward the route position 0.1 units further on.
	/// </summary>
	public RoutePoint GetRoutePoint(WaypointProgressTracker tracker, float dist)
	{
		Vector3 position = GetRoutePosition(tracker, dist);
		Vector3 ahead = GetRoutePosition(tracker, dist + 0.1f);
		return new RoutePoint(position, (ahead - position).normalized);
	}
}
