// HTTP requests to the game's servers: GET, or POST of the given bytes (application/octet-stream).
// A failed request throws IOException and keeps an error code and text for GetErrorCode/GetErrorText/PopErrorText:
//   no reply (host unknown, refused, timed out): code -1;
//   a reply that is not 2xx: the reply's X-Error-Code header when it has one (e.g. -300, illegal signature),
//   else the HTTP status; the text is the reply's body when not empty, else the (translated) "通信に失敗しました".
// A successful request clears them (code 0, text null).
// Setting GAME_SERVER=host:port (read at each connection): when set, every request connects there, whatever host
// the URL names; the path and the Host header stay the URL's. Unset, requests go where the URL says.
using System.Net.Http;
using System.Net.Sockets;
using bririlin.unity.util;

namespace bririlin.unity.io
{
	public static class Http
	{
		private static readonly HttpClient client_ = new HttpClient(new SocketsHttpHandler { ConnectCallback = ConnectAsync }) {
			Timeout = System.TimeSpan.FromSeconds(20)
		};
		private static int errorCode_;
		private static string errorText_;

		public static byte[] Connect(string url)
		{
			return Connect(url, null, false);
		}

		// The reply's body. The flag is the device API's and changes nothing here.
		public static byte[] Connect(string url, byte[] send, bool flag)
		{
			HttpRequestMessage req = new HttpRequestMessage(send != null ? HttpMethod.Post : HttpMethod.Get, url);
			if(send != null) {
				req.Content = new ByteArrayContent(send);
				req.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
			}
			HttpResponseMessage res;
			byte[] body;
			try {
				res = client_.Send(req);
				body = res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
			} catch(System.Exception e) {
				SetError(-1, null);
				throw new System.IO.IOException("no reply from " + url, e);
			}
			if(!res.IsSuccessStatusCode) {
				int code = (int)res.StatusCode;
				System.Collections.Generic.IEnumerable<string> values;
				if(res.Headers.TryGetValues("X-Error-Code", out values)) {
					foreach(string v in values) {
						int.TryParse(v, out code);
					}
				}
				SetError(code, body.Length > 0 ? System.Text.Encoding.UTF8.GetString(body) : null);
				throw new System.IO.IOException("HTTP " + (int)res.StatusCode + " from " + url);
			}
			lock(client_) {
				errorCode_ = 0;
				errorText_ = null;
			}
			return body;
		}

		// the connection for a request: to GAME_SERVER when it is set, else to the URL's host and port
		private static async System.Threading.Tasks.ValueTask<System.IO.Stream> ConnectAsync(SocketsHttpConnectionContext context, System.Threading.CancellationToken token)
		{
			string host = context.DnsEndPoint.Host;
			int port = context.DnsEndPoint.Port;
			string server = System.Environment.GetEnvironmentVariable("GAME_SERVER");
			if(!string.IsNullOrEmpty(server)) {
				int colon = server.LastIndexOf(':');
				host = colon < 0 ? server : server.Substring(0, colon);
				if(colon >= 0) {
					port = int.Parse(server.Substring(colon + 1));
				}
			}
			Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
			try {
				await socket.ConnectAsync(host, port, token);
				return new NetworkStream(socket, true);
			} catch {
				socket.Dispose();
				throw;
			}
		}

		private static void SetError(int code, string text)
		{
			lock(client_) {
				errorCode_ = code;
				errorText_ = text ?? Language.TranslateText("通信に失敗しました", true);
			}
		}

		public static int GetErrorCode()
		{
			lock(client_) {
				return errorCode_;
			}
		}

		public static string GetErrorText()
		{
			lock(client_) {
				return errorText_;
			}
		}

		// The error text, cleared.
		public static string PopErrorText()
		{
			lock(client_) {
				string t = errorText_;
				errorText_ = null;
				return t;
			}
		}
	}
}
