// The start's reader of data/settings.json: what Unity's asset loading would give the game. It fills the
// game's own classes by reflection, by Unity's rules for serialized fields (public or [SerializeField],
// not static / readonly / [NonSerialized]):
// - "assets": named assets; "type" names the class: a ScriptableObject (made with CreateInstance) or a
//   component (the asset is then an inactive prefab object holding it, as a prefab asset would be);
// - "settings": the AllSettings that GameManager holds;
// - a value "@name" is a reference to a named asset or to a prefab the start built; an inline object
//   makes a new one (a blank one for art: Material, AudioClip...); enums by name; a string for a class
//   with a string constructor (ClassTypeReference by class name); engine types (Color, Keyframe,
//   AnimationCurve.keys) by their fields and properties;
// - a serialized string, array, list or [Serializable] class left out reads as "", empty or a new one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class GameData
{
	public static AllSettings settings;
	static Dictionary<string, object> named = new Dictionary<string, object>();

	static readonly Assembly[] assemblies = { typeof(GameManager).Assembly, typeof(UILabel).Assembly, typeof(GameObject).Assembly };

	/// <summary>Reads the data file; prefabs are the objects the start built, referable by name.</summary>
	public static AllSettings Load(string path, IDictionary<string, GameObject> prefabs)
	{
		JObject root = JObject.Parse(File.ReadAllText(path));
		named = new Dictionary<string, object>();
		foreach (var prefab in prefabs)
			named[prefab.Key] = prefab.Value;

		JObject assets = (JObject)root["assets"];
		foreach (var asset in assets)
			named[asset.Key] = Create(FindType((string)asset.Value["type"]), asset.Key);
		foreach (var asset in assets)
		{
			object target = named[asset.Key];
			((JObject)asset.Value).Remove("type");
			Fill(target, (JObject)asset.Value, asset.Key);
		}
		settings = (AllSettings)Read(root["settings"], typeof(AllSettings), "settings");
		return settings;
	}

	/// <summary>The named asset (for a component asset: the component; ask GameObject for its object).</summary>
	public static T Get<T>(string name) where T : class
	{
		return (T)Resolve(name, typeof(T), name);
	}

	/// <summary>Every named asset of that class, in file order.</summary>
	public static List<T> All<T>() where T : class
	{
		List<T> found = new List<T>();
		foreach (object o in named.Values)
			if (o is T)
				found.Add((T)o);
		return found;
	}

	static Type FindType(string name)
	{
		foreach (Assembly a in assemblies)
		{
			Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
			if (t != null)
				return t;
		}
		throw new InvalidDataException("data: no class " + name);
	}

	// A new asset of that type: a ScriptableObject, a prefab object with the component, or blank art.
	static object Create(Type type, string name)
	{
		if (typeof(ScriptableObject).IsAssignableFrom(type))
		{
			ScriptableObject so = ScriptableObject.CreateInstance(type);
			so.name = name;
			return so;
		}
		if (typeof(Component).IsAssignableFrom(type))
		{
			Component c = null;
			EngineLoop.BuildPrefab(() =>
			{
				GameObject go = new GameObject(name);
				c = go.AddComponent(type);
				return go;
			});
			return c;
		}
		if (type == typeof(Material))
			return new Material(Shader.Find("Standard")) { name = name };
		Object blank = (Object)Activator.CreateInstance(type, true);
		blank.name = name;
		return blank;
	}

	static object Resolve(string name, Type type, string path)
	{
		object found;
		if (!named.TryGetValue(name, out found))
			throw new InvalidDataException(path + ": no asset or prefab named " + name);
		if (type.IsInstanceOfType(found))
			return found;
		if (type == typeof(GameObject) && found is Component)
			return ((Component)found).gameObject;
		if (typeof(Component).IsAssignableFrom(type) && found is GameObject)
			return ((GameObject)found).GetComponent(type);
		throw new InvalidDataException(path + ": " + name + " is not a " + type.Name);
	}

	static object Read(JToken token, Type type, string path)
	{
		if (token == null || token.Type == JTokenType.Null)
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		string text = token.Type == JTokenType.String ? (string)token : null;
		if (text != null && text.StartsWith("@"))
			return Resolve(text.Substring(1), type, path);
		if (type.IsEnum)
			return Enum.Parse(type, text);
		if (type.IsPrimitive || type == typeof(string))
			return token.ToObject(type);
		if (type.IsArray || IsList(type))
		{
			Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
			JArray items = (JArray)token;
			IList list = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
			for (int i = 0; i < items.Count; i++)
			{
				object item = Read(items[i], element, path + "[" + i + "]");
				if (type.IsArray)
					list[i] = item;
				else
					list.Add(item);
			}
			return list;
		}
		if (text != null)
			return Activator.CreateInstance(type, text);
		object obj = typeof(Object).IsAssignableFrom(type) ? Create(type, path) : New(type);
		return Fill(obj, (JObject)token, path);
	}

	static object Fill(object obj, JObject values, string path)
	{
		Type type = obj.GetType();
		bool engine = type.Assembly == typeof(GameObject).Assembly;
		foreach (var pair in values)
		{
			FieldInfo field = FindField(type, pair.Key, engine);
			if (field != null)
			{
				field.SetValue(obj, Read(pair.Value, field.FieldType, path + "." + pair.Key));
				continue;
			}
			PropertyInfo property = engine ? type.GetProperty(pair.Key) : null;
			if (property == null || !property.CanWrite)
				throw new InvalidDataException(path + ": " + type.Name + " has no serialized field " + pair.Key);
			property.SetValue(obj, Read(pair.Value, property.PropertyType, path + "." + pair.Key));
		}
		if (!engine)
			FillEmpty(obj, 0);
		return obj;
	}

	static FieldInfo FindField(Type type, string name, bool engine)
	{
		for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null && (engine || Serialized(f)))
				return f;
		}
		return null;
	}

	static bool Serialized(FieldInfo f)
	{
		return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
	}

	static bool IsList(Type t)
	{
		return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
	}

	static bool IsPlainClass(Type t)
	{
		return t.IsClass && !t.IsAbstract && !t.IsGenericType && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
			&& t != typeof(string) && t.Assembly != typeof(object).Assembly && (t.Attributes & TypeAttributes.Serializable) != 0;
	}

	static object New(Type type)
	{
		if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			return Activator.CreateInstance(type, true);
		return RuntimeHelpers.GetUninitializedObject(type);
	}

	// What Unity gives a serialized field that holds nothing ("", an empty array or list, a new object),
	// down through the plain objects it holds.
	static void FillEmpty(object obj, int depth)
	{
		if (depth > 8)
			return;
		for (Type t = obj.GetType(); t != null && t != typeof(object) && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!Serialized(f))
					continue;
				Type ft = f.FieldType;
				object value = f.GetValue(obj);
				if (value == null)
				{
					if (ft == typeof(string))
						f.SetValue(obj, "");
					else if (ft.IsArray && ft.GetArrayRank() == 1)
						f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
					else if (IsList(ft))
						f.SetValue(obj, Activator.CreateInstance(ft));
					else if (IsPlainClass(ft))
					{
						value = New(ft);
						FillEmpty(value, depth + 1);
						f.SetValue(obj, value);
					}
				}
				else if (IsPlainClass(ft))
					FillEmpty(value, depth + 1);
				else if ((ft.IsArray || IsList(ft)) && IsPlainClass(ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0]))
					foreach (object item in (IList)value)
						if (item != null)
							FillEmpty(item, depth + 1);
			}
		}
	}
}
