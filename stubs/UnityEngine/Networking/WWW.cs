// Stand-in of the Unity engine (UnityEngine.WWW, unitywebrequest module): real HTTP through
// GAME_SERVER_URL (see StandInHttp), done inside the constructor, so it is finished when yielded.
using System;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
	public partial class WWW : CustomYieldInstruction, IDisposable
	{
		readonly StandInHttp result;

		public WWW(string url)
		{
			this.url = url;
			result = StandInHttp.Send(url, "GET", null, null, 0);
		}

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			result = StandInHttp.Send(url, "POST", form.data, form.headers["Content-Type"], 0);
		}

		public string url { get; private set; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public override bool keepWaiting { get { return false; } }

		// null when the request succeeded.
		public string error
		{
			get
			{
				if (result.networkError != null) return result.networkError;
				if (result.responseCode >= 400) return result.responseCode + " " + result.reason;
				return null;
			}
		}

		public byte[] bytes { get { return result.data; } }

		public string text { get { return Encoding.UTF8.GetString(result.data); } }

		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(2, 2);
				tex.LoadImage(result.data);
				return tex;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(result.data); }

		public void Dispose() { }
	}
}
