// Stand-in of the Unity engine (UnityEngine.WWW, unitywebrequest module): a real HTTP GET through
// GAME_SERVER_URL (see StandInHttp), done inside the constructor, so it is finished when yielded.
using UnityEngine.Networking;

namespace UnityEngine
{
	public partial class WWW : CustomYieldInstruction, System.IDisposable
	{
		readonly StandInHttp result;

		public WWW(string url)
		{
			result = StandInHttp.Send(url, "GET", null, null);
		}

		public override bool keepWaiting { get { return false; } }

		public string error { get { return result.networkError ?? (result.responseCode >= 400 ? result.responseCode + " " + result.reason : null); } }

		// The downloaded PNG or JPEG gives the texture its size; anything else leaves Unity's 8x8 texture.
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(result.data); }

		// Nothing native is held here.
		public void Dispose() { }
	}
}
