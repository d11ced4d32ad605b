// Stand-in of the Unity engine (UnityEngine.Networking.UnityWebRequest, DownloadHandler, unitywebrequest
// module): real HTTP through GAME_SERVER_URL (see StandInHttp), done inside Send / SendWebRequest, so
// the returned operation is already done within the frame that sends it.
using System;
using System.Text;

namespace UnityEngine.Networking
{
	public partial class DownloadHandler : IDisposable
	{
		internal byte[] bytes;

		public bool isDone { get { return bytes != null; } }
		public byte[] data { get { return bytes; } }
		public string text { get { return bytes == null ? null : Encoding.UTF8.GetString(bytes); } }

		public void Dispose() { }
	}

	public partial class DownloadHandlerBuffer : DownloadHandler
	{
	}

	public partial class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
	}

	public partial class UnityWebRequest : IDisposable
	{
		public const string kHttpVerbGET = "GET";
		public const string kHttpVerbPOST = "POST";

		byte[] body;
		string contentType;
		StandInHttp result;

		public UnityWebRequest() { }

		public UnityWebRequest(string url) { this.url = url; }

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
		}

		public string url { get; set; }
		public string method { get; set; } = kHttpVerbGET;
		public int timeout { get; set; }
		public DownloadHandler downloadHandler { get; set; }

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri, kHttpVerbGET) { downloadHandler = new DownloadHandlerBuffer() };
		}

		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			UnityWebRequest request = new UnityWebRequest(uri, kHttpVerbPOST) { downloadHandler = new DownloadHandlerBuffer() };
			request.body = formData.data;
			request.contentType = formData.headers["Content-Type"];
			return request;
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			result = StandInHttp.Send(url, method, body, contentType, timeout);
			if (downloadHandler != null) downloadHandler.bytes = result.data;
			UnityWebRequestAsyncOperation operation = new UnityWebRequestAsyncOperation { webRequest = this };
			operation.Finish();
			return operation;
		}

		// The old name of SendWebRequest.
		public AsyncOperation Send() { return SendWebRequest(); }

		public bool isDone { get { return result != null; } }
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

		public void Dispose() { }
	}
}
