// Stand-in of the Prime31 plug-ins' JSON helper (Prime31.Json): encode, decode, decode<T>, decodeObject<T>,
// handed on to Newtonsoft.Json. No UnityEngine here: the server stand-in may link this file.
// encode(obj) is JsonConvert.SerializeObject(obj) (compact, defaults). decode(string) gives
// Dictionary<string, object> (key order kept), List<object>, string, long (integers), double, bool or null.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Prime31
{
	public static partial class Json
	{
		// Plain values wherever the target type is object; date-like strings stay strings.
		static readonly JsonSerializerSettings readSettings = new JsonSerializerSettings
		{
			DateParseHandling = DateParseHandling.None,
			FloatParseHandling = FloatParseHandling.Double,
			Converters = { new PlainObjectConverter() }
		};

		public static string encode(object obj)
		{
			return JsonConvert.SerializeObject(obj);
		}

		public static object decode(string json)
		{
			return JsonConvert.DeserializeObject<object>(json, readSettings);
		}

		public static T decode<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json, readSettings);
		}

		// Turns a decoded value (dictionaries, lists, numbers...) into T.
		public static T decodeObject<T>(object decoded)
		{
			if (decoded is T same)
				return same;
			if (decoded == null)
				return default(T);
			return JToken.FromObject(decoded).ToObject<T>(JsonSerializer.Create(readSettings));
		}

		// Reads any JSON value as the plain .NET values decode promises.
		sealed class PlainObjectConverter : JsonConverter
		{
			public override bool CanConvert(Type objectType)
			{
				return objectType == typeof(object);
			}

			public override bool CanWrite { get { return false; } }

			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				return Plain(JToken.ReadFrom(reader));
			}

			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			{
				throw new NotSupportedException();
			}

			static object Plain(JToken token)
			{
				switch (token.Type)
				{
					case JTokenType.Object:
						var dict = new Dictionary<string, object>();
						foreach (JProperty p in ((JObject)token).Properties())
							dict[p.Name] = Plain(p.Value);
						return dict;
					case JTokenType.Array:
						var list = new List<object>();
						foreach (JToken item in (JArray)token)
							list.Add(Plain(item));
						return list;
					case JTokenType.Integer:
						return token.Value<long>();
					case JTokenType.Float:
						return token.Value<double>();
					case JTokenType.Boolean:
						return token.Value<bool>();
					case JTokenType.Null:
					case JTokenType.Undefined:
						return null;
					default:
						return token.Value<string>();
				}
			}
		}
	}
}
