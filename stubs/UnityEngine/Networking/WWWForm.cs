// Stand-in of the Unity engine (UnityEngine.WWWForm, unitywebrequest module): real, the fields posted
// as application/x-www-form-urlencoded, as Unity posts a form without binary data.
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public partial class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
		}

		internal const string ContentType = "application/x-www-form-urlencoded";

		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> pair in fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(WebUtility.UrlEncode(pair.Key)).Append('=').Append(WebUtility.UrlEncode(pair.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}
}
