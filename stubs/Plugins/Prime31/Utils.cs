// Stand-in of the Prime31 plug-ins' helpers (Prime31.Utils): randomString and logObject, as the game calls them.
using System.Collections;
using System.Text;
using UnityEngine;

namespace Prime31
{
	public static partial class Utils
	{
		const string letters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

		// Letters and digits drawn from the engine's Random, so seeded runs repeat.
		public static string randomString(int size)
		{
			var sb = new StringBuilder(size);
			for (int i = 0; i < size; i++)
				sb.Append(letters[Random.Range(0, letters.Length)]);
			return sb.ToString();
		}

		// Writes the object to the log: dictionaries and lists item by item, anything else by ToString.
		public static void logObject(object obj)
		{
			var sb = new StringBuilder();
			Append(sb, obj, 0);
			Debug.Log(sb.ToString());
		}

		static void Append(StringBuilder sb, object obj, int indent)
		{
			string pad = new string(' ', indent * 2);
			if (obj is IDictionary dict)
			{
				sb.Append("{\n");
				foreach (DictionaryEntry e in dict)
				{
					sb.Append(pad).Append("  ").Append(e.Key).Append(": ");
					Append(sb, e.Value, indent + 1);
					sb.Append('\n');
				}
				sb.Append(pad).Append('}');
			}
			else if (obj is IList list)
			{
				sb.Append("[\n");
				foreach (object item in list)
				{
					sb.Append(pad).Append("  ");
					Append(sb, item, indent + 1);
					sb.Append('\n');
				}
				sb.Append(pad).Append(']');
			}
			else
			{
				sb.Append(obj == null ? "null" : obj.ToString());
			}
		}
	}
}
