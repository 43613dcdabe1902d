// Stand-in for the Unity engine (UnityEngine.WWW, WWWForm, UnityEngine.Networking.UnityWebRequest): real HTTP GET/POST
// with System.Net.Http (or a file read for a local path), run in the background and delivered on the frame
// clock; while a request is in flight a frame takes at least its real time, so game time does not outrun it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	internal sealed class WebFetch
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<(long code, byte[] body, string error)> task;
		internal bool done; internal long code; internal byte[] body; internal string error;

		internal WebFetch(string url, string method, byte[] post, string contentType, List<(string, string)> headers, Action finished)
		{
			task = Run(url, method, post, contentType, headers);
			PartsClock.Add(() =>
			{
				if (!task.IsCompleted) task.Wait(TimeSpan.FromSeconds(Math.Max(Time.unscaledDeltaTime, 0.001f)));
				if (!task.IsCompleted) return true;
				(code, body, error) = task.Result;
				done = true;
				finished?.Invoke();
				return false;
			});
		}

		static async Task<(long, byte[], string)> Run(string url, string method, byte[] post, string contentType, List<(string, string)> headers)
		{
			try
			{
				if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || uri.IsFile)
				{
					string path = uri != null && uri.IsFile ? uri.LocalPath : url;
					return File.Exists(path) ? (200, await File.ReadAllBytesAsync(path), null) : (0, new byte[0], "Cannot open file " + path);
				}
				var msg = new HttpRequestMessage(new HttpMethod(method), uri);
				if (post != null) { msg.Content = new ByteArrayContent(post); msg.Content.Headers.TryAddWithoutValidation("Content-Type", contentType); }
				foreach (var (k, v) in headers) if (!msg.Headers.TryAddWithoutValidation(k, v)) msg.Content?.Headers.TryAddWithoutValidation(k, v);
				using HttpResponseMessage res = await client.SendAsync(msg).ConfigureAwait(false);
				byte[] bytes = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				int c = (int)res.StatusCode;
				return (c, bytes, c >= 400 ? "HTTP/1.1 " + c + " " + res.ReasonPhrase : null);
			}
			catch (Exception e) { return (0, new byte[0], (e.InnerException ?? e).Message); }
		}
	}

	public class WWWForm
	{
		readonly List<(string key, string value)> fields = new List<(string, string)>();
		public void AddField(string fieldName, string value) => fields.Add((fieldName, value ?? ""));
		public byte[] data
		{
			get
			{
				var sb = new StringBuilder();
				foreach (var (k, v) in fields) sb.Append(sb.Length > 0 ? "&" : "").Append(Uri.EscapeDataString(k)).Append('=').Append(Uri.EscapeDataString(v));
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly WebFetch fetch;
		public string url { get; }
		public WWW(string url)
		{
			this.url = url;
			fetch = new WebFetch(url, "GET", null, null, new List<(string, string)>(), null);
		}
		public bool isDone => fetch.done;
		public override bool keepWaiting => !fetch.done;
		public string error => fetch.done ? fetch.error : null;
		public byte[] bytes => fetch.done ? fetch.body : new byte[0];
		public string text => fetch.done && fetch.body != null ? Encoding.UTF8.GetString(fetch.body) : "";
		public void Dispose() { }
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal byte[] bytes = new byte[0];
		public byte[] data => bytes;
		public string text => Encoding.UTF8.GetString(bytes);
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
		public override bool isDone => webRequest.isDone;
		internal void Done() => Finish();
	}

	public class UnityWebRequest : IDisposable
	{
		readonly List<(string, string)> headers = new List<(string, string)>();
		byte[] post;
		WebFetch fetch;
		public string url { get; set; }
		public string method { get; set; } = "GET";
		/// <summary>
		/// Every request here starts with a download handler, even one built with new
		/// UnityWebRequest(). Unity's parameterless constructor leaves downloadHandler null, and
		/// only helpers such as Get and Post attach a buffer.
		/// </summary>
		public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();

		public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };
		public static UnityWebRequest Post(string uri, WWWForm form) => new UnityWebRequest { url = uri, method = "POST", post = form.data };
		public void SetRequestHeader(string name, string value) => headers.Add((name, value));

		/// <summary>
		/// Sending the same request again here just starts a second fetch and replaces the first
		/// one. Unity throws an InvalidOperationException when a request that was already sent is
		/// sent again.
		/// </summary>
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			var op = new UnityWebRequestAsyncOperation { webRequest = this };
			fetch = new WebFetch(url, method, post, "application/x-www-form-urlencoded", headers, () =>
			{
				if (downloadHandler != null) downloadHandler.bytes = fetch.body ?? new byte[0];
				op.Done();
			});
			return op;
		}
		public bool isDone => fetch != null && fetch.done;
		public string error => isDone ? fetch.error : null;
		public long responseCode => isDone ? fetch.code : 0;
		/// <summary>
		/// Dispose does nothing here, and the fetch still runs to its end. In Unity it frees the
		/// request's native resources.
		/// </summary>
		public void Dispose() { }
	}
}
