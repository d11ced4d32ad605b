// Stand-in of the TypeReferences asset (TypeReferences.ClassTypeReference, ClassExtendsAttribute): a
// serializable reference to a class, kept as its name so data can set it; Type resolves the name among
// the loaded assemblies (a full or an assembly-qualified name; null when empty or unknown).
using System;
using Newtonsoft.Json;

namespace TypeReferences
{
	[Serializable]
	public partial class ClassTypeReference
	{
		public string classRef;

		public ClassTypeReference()
		{
		}

		public ClassTypeReference(string typeName)
		{
			classRef = typeName;
		}

		public ClassTypeReference(Type type)
		{
			Type = type;
		}

		[JsonIgnore]
		public Type Type
		{
			get
			{
				if (string.IsNullOrEmpty(classRef))
					return null;
				Type found = Type.GetType(classRef);
				if (found != null)
					return found;
				foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					found = assembly.GetType(classRef);
					if (found != null)
						return found;
				}
				return null;
			}
			set { classRef = value == null ? string.Empty : value.FullName; }
		}
	}

	// Which classes the reference may name: BaseType and those deriving from it.
	[AttributeUsage(AttributeTargets.Field)]
	public partial class ClassExtendsAttribute : Attribute
	{
		public ClassExtendsAttribute(Type baseType)
		{
			BaseType = baseType;
		}

		public Type BaseType { get; private set; }
	}
}
