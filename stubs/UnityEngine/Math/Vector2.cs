// Stand-in of the Unity engine (UnityEngine.Vector2, core module math): real, Unity's formulas.
using System;
using System.Globalization;

namespace UnityEngine
{
	public partial struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}
}
