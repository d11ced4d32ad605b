// Stand-in of Firebase Analytics (Firebase.Analytics.FirebaseAnalytics, Parameter): nothing is sent; each
// event is kept in FirebaseAnalytics.loggedEvents and printed to standard error as
// "Analytics <event> <name>=<value> ...".
using System;
using System.Collections.Generic;
using System.Text;

namespace Firebase.Analytics
{
	public partial class Parameter
	{
		public readonly string name;
		public readonly object value;

		public Parameter(string parameterName, string parameterValue)
		{
			name = parameterName;
			value = parameterValue;
		}

		public Parameter(string parameterName, long parameterValue)
		{
			name = parameterName;
			value = parameterValue;
		}
	}

	public static partial class FirebaseAnalytics
	{
		public const string EventEarnVirtualCurrency = "earn_virtual_currency";
		public const string EventLevelUp = "level_up";
		public const string EventLogin = "login";
		public const string ParameterCharacter = "character";
		public const string ParameterCurrency = "currency";
		public const string ParameterLevel = "level";
		public const string ParameterScore = "score";
		public const string ParameterValue = "value";
		public const string ParameterVirtualCurrencyName = "virtual_currency_name";
		public const string UserPropertySignUpMethod = "sign_up_method";

		// Every event logged since the process started, as printed (without "Analytics ").
		public static readonly List<string> loggedEvents = new List<string>();
		public static string userId;
		public static readonly Dictionary<string, string> userProperties = new Dictionary<string, string>();

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			var sb = new StringBuilder(name);
			foreach (Parameter p in parameters)
				sb.Append(' ').Append(p.name).Append('=').Append(p.value);
			string line = sb.ToString();
			loggedEvents.Add(line);
			Console.Error.WriteLine("Analytics " + line);
		}

		public static void LogEvent(string name, string parameterName, string parameterValue)
		{
			LogEvent(name, new Parameter(parameterName, parameterValue));
		}

		public static void SetUserId(string id)
		{
			userId = id;
		}

		public static void SetUserProperty(string name, string property)
		{
			userProperties[name] = property;
		}
	}
}
