// Stand-in of the Unity engine (UnityEngine.AnimationCurve and Keyframe, core module): Evaluate is real,
// cubic Hermite between keys with their tangents, clamped to the first and last key's values.
using System;
using System.Linq;

namespace UnityEngine
{
	public partial struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	[Serializable]
	public partial class AnimationCurve
	{
		Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public AnimationCurve() { m_Keys = new Keyframe[0]; }

		// A copy, sorted by time, as Unity keeps them.
		public Keyframe[] keys
		{
			get { return (Keyframe[])m_Keys.Clone(); }
			set
			{
				m_Keys = value == null ? new Keyframe[0] : value.OrderBy(k => k.time).ToArray();
			}
		}

		public int length { get { return m_Keys.Length; } }

		public float Evaluate(float time)
		{
			int n = m_Keys.Length;
			if (n == 0) return 0f;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
			int i = 0;
			while (time > m_Keys[i + 1].time) i++;
			Keyframe k0 = m_Keys[i], k1 = m_Keys[i + 1];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			// A key with an infinite tangent holds its value (a step).
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
			float t = (time - k0.time) / dt;
			float t2 = t * t, t3 = t2 * t;
			float h00 = 2f * t3 - 3f * t2 + 1f;
			float h10 = t3 - 2f * t2 + t;
			float h01 = -2f * t3 + 3f * t2;
			float h11 = t3 - t2;
			return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float tangent = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
		}
	}
}
