// Stand-in of the Unity engine (UnityEngine attributes, core module): markers the game's fields and
// classes carry; SerializeField is read by the stand-in's serialization (EngineSerializer).
using System;

namespace UnityEngine
{
	public sealed partial class SerializeField : Attribute { }

	public sealed partial class HideInInspector : Attribute { }

	public abstract partial class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public partial class HeaderAttribute : PropertyAttribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public partial class TooltipAttribute : PropertyAttribute
	{
		public readonly string tooltip;
		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed partial class RangeAttribute : PropertyAttribute
	{
		public readonly float min;
		public readonly float max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public partial class SpaceAttribute : PropertyAttribute
	{
		public readonly float height;
		public SpaceAttribute() { height = 8f; }
		public SpaceAttribute(float height) { this.height = height; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed partial class CreateAssetMenuAttribute : Attribute
	{
		public string menuName { get; set; }
		public string fileName { get; set; }
		public int order { get; set; }
	}

	public sealed partial class ExecuteInEditMode : Attribute { }
}
