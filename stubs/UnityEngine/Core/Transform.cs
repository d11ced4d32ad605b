// Stand-in of the Unity engine (UnityEngine.Transform, core module): plain, only the members the game
// calls; local position / rotation / scale, world values composed through the parent chain.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 position
		{
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, position);
			return (object)m_Parent == null ? p : m_Parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = (object)m_Parent == null ? position : m_Parent.InverseTransformPoint(position);
			p = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
			return new Vector3(p.x / m_LocalScale.x, p.y / m_LocalScale.y, p.z / m_LocalScale.z);
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

		// Rotates by Euler angles about the object's own axes.
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, worldUp);
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			GameObject go = m_GameObject;
			bool wasActive = go.activeInHierarchy;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			EngineScene scene = root.m_GameObject.m_Scene;
			if ((object)m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = parent;
			if ((object)parent != null) parent.m_Children.Add(this);
			else go.m_Scene = scene;
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = (object)parent == null ? Vector3.one : parent.lossyScale;
				m_LocalScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			bool nowActive = go.activeInHierarchy;
			if (wasActive != nowActive) EngineLoop.HierarchyActiveChanged(go, nowActive);
		}

		// Links a clone under its parent without moving it or running messages.
		internal void SetParentRaw(Transform parent)
		{
			m_Parent = parent;
			parent.m_Children.Add(this);
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index) { return m_Children[index]; }

		public Transform root
		{
			get
			{
				Transform t = this;
				while ((object)t.m_Parent != null) t = t.m_Parent;
				return t;
			}
		}

		// A child by name, or a path of names ("A/B"); inactive children count.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform child in t.m_Children)
					if (child.m_GameObject.m_Name == part) { next = child; break; }
				if ((object)next == null) return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < m_Children.Count; i++) yield return m_Children[i];
		}
	}
}
