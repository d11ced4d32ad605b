// Stand-in of the Unity engine (UnityEngine.Networking.UnityWebRequest, DownloadHandler, unitywebrequest
// module): real HTTP through GAME_SERVER_URL (see StandInHttp), done inside Send / SendWebRequest, so
// the returned operation is already done within the frame that sends it.
using System.Text;

namespace UnityEngine.Networking
{
	public partial class DownloadHandler
	{
		internal byte[] bytes;

		public string text { get { return bytes == null ? null : Encoding.UTF8.GetString(bytes); } }
	}

	public partial class DownloadHandlerBuffer : DownloadHandler
	{
	}

	public partial class UnityWebRequestAsyncOperation : AsyncOperation
	{
	}

	public partial class UnityWebRequest : System.IDisposable
	{
		readonly string url;
		readonly byte[] body;
		StandInHttp result;

		UnityWebRequest(string url, byte[] body)
		{
			this.url = url;
			this.body = body;
		}

		public DownloadHandler downloadHandler { get; set; }

		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			return new UnityWebRequest(uri, formData.data) { downloadHandler = new DownloadHandlerBuffer() };
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			result = StandInHttp.Send(url, "POST", body, WWWForm.ContentType);
			if (downloadHandler != null) downloadHandler.bytes = result.data;
			UnityWebRequestAsyncOperation operation = new UnityWebRequestAsyncOperation();
			operation.Finish();
			return operation;
		}

		// The old name of SendWebRequest.
		public AsyncOperation Send() { return SendWebRequest(); }

		// Nothing native is held here.
		public void Dispose() { }

		public bool isNetworkError { get { return result != null && result.networkError != null; } }
		public bool isHttpError { get { return result != null && result.networkError == null && result.responseCode >= 400; } }
		// The old name of isNetworkError.
		public bool isError { get { return isNetworkError; } }
		public long responseCode { get { return result == null ? -1 : result.responseCode; } }

		public string error
		{
			get
			{
				if (isNetworkError) return result.networkError;
				if (isHttpError) return "HTTP/1.1 " + result.responseCode + " " + result.reason;
				return null;
			}
		}
	}
}
