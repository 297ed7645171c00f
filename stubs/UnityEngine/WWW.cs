// Stand-in for UnityEngine.WWW: a GET of a URL, done in the background; a coroutine that
// yields it resumes when it is done. Any address the code asks is fetched as it is.
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		private static readonly HttpClient client_ = new HttpClient();
		private readonly Task task_;
		public byte[] bytes;
		public string error;

		public WWW(string url)
		{
			task_ = Task.Run(async () => {
				try {
					bytes = await client_.GetByteArrayAsync(url);
				} catch (System.Exception e) {
					error = e.Message;
					bytes = new byte[0];
				}
			});
		}

		public bool isDone
		{
			get { return task_.IsCompleted; }
		}

		public string text
		{
			get { return bytes == null ? null : System.Text.Encoding.UTF8.GetString(bytes); }
		}

		internal IEnumerator Wait()
		{
			while (!task_.IsCompleted) {
				yield return null;
			}
		}
	}
}
