// Stand-in of the Unity engine's web transport (UnityEngine.Networking, unitywebrequest module): real
// HTTP with System.Net.Http, finished within the call. Every URL's scheme and host (and port) are
// replaced by GAME_SERVER_URL, path and query kept; with GAME_SERVER_URL unset the request fails as a
// network error.
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;

namespace UnityEngine.Networking
{
	internal sealed partial class StandInHttp
	{
		static readonly HttpClient client = new HttpClient();

		public long responseCode;
		public string reason;
		public byte[] data = new byte[0];
		// Set when no HTTP answer came (Unity's network error texts).
		public string networkError;

		public static StandInHttp Send(string url, string method, byte[] body, string contentType)
		{
			StandInHttp result = new StandInHttp();
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			Uri uri;
			if (string.IsNullOrEmpty(server))
			{
				result.networkError = "Cannot resolve destination host";
				return result;
			}
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
			{
				result.networkError = "Malformed URL";
				return result;
			}
			HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), server.TrimEnd('/') + uri.PathAndQuery);
			if (body != null)
			{
				request.Content = new ByteArrayContent(body);
				request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
			}
			try
			{
				using (HttpResponseMessage response = client.Send(request))
				using (MemoryStream buffer = new MemoryStream())
				{
					response.Content.ReadAsStream().CopyTo(buffer);
					result.responseCode = (long)response.StatusCode;
					result.reason = response.ReasonPhrase;
					result.data = buffer.ToArray();
				}
			}
			catch (OperationCanceledException)
			{
				result.networkError = "Request timeout";
			}
			catch (Exception e) when (e is HttpRequestException || e is IOException)
			{
				result.networkError = "Cannot connect to destination host";
			}
			return result;
		}
	}
}
