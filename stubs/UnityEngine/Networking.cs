// Stand-in for the Unity engine: UnityWebRequest (file:// read from disk, http(s):// through HttpClient).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class DownloadHandler : IDisposable
	{
		internal byte[] m_Data;

		public byte[] data { get { return m_Data; } }

		public string text
		{
			get { return m_Data == null ? null : Encoding.UTF8.GetString(m_Data); }
		}

		public bool isDone { get; internal set; }

		public void Dispose() { }
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
		public static string GetContent(UnityWebRequest www) { return www.downloadHandler == null ? null : www.downloadHandler.text; }
	}

	public class UploadHandler : IDisposable
	{
		internal byte[] m_Data;
		public byte[] data { get { return m_Data; } }
		public string contentType { get; set; }
		public void Dispose() { }
	}

	public sealed class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data) { m_Data = data; }
	}

	public sealed class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }

		internal override bool GetIsDone() { return webRequest != null && webRequest.isDone; }
		internal override float GetProgress() { return webRequest != null && webRequest.isDone ? 1f : 0f; }
	}

	/// <summary>
	/// The request is sent by SendWebRequest and completes at the end of a later frame (Host.Step), never at
	/// once: file:// reads the file (a missing one is a connection error), http(s):// runs on a background
	/// task that the frames poll. Any other address fails with a connection error.
	/// </summary>
	public class UnityWebRequest : IDisposable
	{
		public enum Result
		{
			InProgress = 0,
			Success = 1,
			ConnectionError = 2,
			ProtocolError = 3,
			DataProcessingError = 4
		}

		public const string kHttpVerbGET = "GET";
		public const string kHttpVerbPOST = "POST";
		public const string kHttpVerbPUT = "PUT";
		public const string kHttpVerbHEAD = "HEAD";

		static readonly HttpClient s_Client = new HttpClient();

		readonly Dictionary<string, string> m_RequestHeaders = new Dictionary<string, string>();
		Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
		UnityWebRequestAsyncOperation m_Operation;
		Task<Response> m_Task;
		Response m_Pending;
		int m_SentFrame;
		bool m_Sent;
		bool m_Aborted;

		sealed class Response
		{
			public byte[] data;
			public long code;
			public string error;
			public Result result;
			public Dictionary<string, string> headers = new Dictionary<string, string>();
		}

		public UnityWebRequest() : this(null, kHttpVerbGET) { }
		public UnityWebRequest(string url) : this(url, kHttpVerbGET) { }

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method ?? kHttpVerbGET;
		}

		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
			: this(url, method)
		{
			this.downloadHandler = downloadHandler;
			this.uploadHandler = uploadHandler;
		}

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
		}

		public static UnityWebRequest Post(string uri, string postData)
		{
			UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(),
				new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? "")));
			r.uploadHandler.contentType = "application/x-www-form-urlencoded";
			return r;
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s ?? ""); }

		public string url { get; set; }
		public Uri uri { get { return new Uri(url); } set { url = value == null ? null : value.ToString(); } }
		public string method { get; set; }
		public int timeout { get; set; }
		public bool chunkedTransfer { get; set; }
		public bool useHttpContinue { get; set; }
		public int redirectLimit { get; set; } = 32;
		public bool disposeDownloadHandlerOnDispose { get; set; } = true;
		public bool disposeUploadHandlerOnDispose { get; set; } = true;
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }

		public bool isDone { get; private set; }
		public string error { get; private set; }
		public long responseCode { get; private set; }
		public Result result { get; private set; } = Result.InProgress;
		public bool isNetworkError { get { return result == Result.ConnectionError; } }
		public bool isHttpError { get { return result == Result.ProtocolError; } }
		public bool isModifiable { get { return !m_Sent; } }
		public float downloadProgress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public ulong downloadedBytes { get { return downloadHandler != null && downloadHandler.m_Data != null ? (ulong)downloadHandler.m_Data.Length : 0UL; } }

		public void SetRequestHeader(string name, string value) { m_RequestHeaders[name] = value; }
		public string GetRequestHeader(string name) { string v; return m_RequestHeaders.TryGetValue(name, out v) ? v : null; }
		public string GetResponseHeader(string name) { string v; return m_ResponseHeaders.TryGetValue(name, out v) ? v : null; }
		public Dictionary<string, string> GetResponseHeaders() { return isDone ? new Dictionary<string, string>(m_ResponseHeaders) : null; }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (m_Sent) throw new InvalidOperationException("UnityWebRequest has already been sent; its field cannot be altered");
			m_Sent = true;
			m_SentFrame = Time.s_FrameCount;
			m_Operation = new UnityWebRequestAsyncOperation();
			m_Operation.webRequest = this;
			Start();
			CoreRuntime.s_FramePollers.Add(Poll);
			return m_Operation;
		}

		[Obsolete("use SendWebRequest")]
		public AsyncOperation Send() { return SendWebRequest(); }

		public void Abort()
		{
			if (isDone || !m_Sent) return;
			m_Aborted = true;
			Complete(new Response { result = Result.ConnectionError, error = "Request aborted" });
		}

		public void Dispose() { }

		void Start()
		{
			string u = url ?? "";
			if (u.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
			{
				m_Pending = ReadFile(u);
				return;
			}
			if (u.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || u.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				Uri parsed;
				if (!Uri.TryCreate(u, UriKind.Absolute, out parsed))
				{
					m_Pending = new Response { result = Result.ConnectionError, error = "Cannot resolve destination host" };
					return;
				}
				HttpRequestMessage msg = new HttpRequestMessage(new HttpMethod(method), parsed);
				if (uploadHandler != null && uploadHandler.m_Data != null)
				{
					msg.Content = new ByteArrayContent(uploadHandler.m_Data);
					if (!string.IsNullOrEmpty(uploadHandler.contentType))
						msg.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
				}
				foreach (KeyValuePair<string, string> h in m_RequestHeaders)
				{
					if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value) && msg.Content != null)
						msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
				int seconds = timeout > 0 ? timeout : 60;
				m_Task = Task.Run(() => SendHttp(msg, seconds));
				return;
			}
			m_Pending = new Response { result = Result.ConnectionError, error = string.IsNullOrEmpty(u) ? "Malformed URL" : "Cannot resolve destination host" };
		}

		static Response ReadFile(string u)
		{
			string path;
			try
			{
				path = new Uri(u).LocalPath;
			}
			catch (Exception)
			{
				path = Uri.UnescapeDataString(u.Substring(5).TrimStart('/'));
				if (!Path.IsPathRooted(path)) path = "/" + path;
			}
			try
			{
				if (!File.Exists(path))
					return new Response { result = Result.ConnectionError, error = "Cannot connect to destination host", code = 0 };
				return new Response { result = Result.Success, data = File.ReadAllBytes(path), code = 200 };
			}
			catch (Exception e)
			{
				return new Response { result = Result.ConnectionError, error = "Cannot connect to destination host (" + e.Message + ")" };
			}
		}

		static async Task<Response> SendHttp(HttpRequestMessage msg, int seconds)
		{
			Response r = new Response();
			try
			{
				using (CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(seconds)))
				using (HttpResponseMessage resp = await s_Client.SendAsync(msg, cts.Token).ConfigureAwait(false))
				{
					r.code = (long)resp.StatusCode;
					r.data = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers) r.headers[h.Key] = string.Join(", ", h.Value);
					foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Content.Headers) r.headers[h.Key] = string.Join(", ", h.Value);
					if (resp.IsSuccessStatusCode) r.result = Result.Success;
					else
					{
						r.result = Result.ProtocolError;
						r.error = "HTTP/1.1 " + r.code + " " + resp.ReasonPhrase;
					}
				}
			}
			catch (OperationCanceledException)
			{
				r.result = Result.ConnectionError;
				r.error = "Request timeout";
			}
			catch (Exception e)
			{
				r.result = Result.ConnectionError;
				r.error = "Cannot connect to destination host (" + e.Message + ")";
			}
			return r;
		}

		// Called at the end of each frame; a request never completes in the frame it was sent.
		bool Poll()
		{
			if (isDone) return true;
			if (Time.s_FrameCount <= m_SentFrame) return false;
			if (m_Pending != null) { Complete(m_Pending); return true; }
			if (m_Task != null && m_Task.IsCompleted)
			{
				Complete(m_Task.IsFaulted || m_Task.IsCanceled
					? new Response { result = Result.ConnectionError, error = "Cannot connect to destination host" }
					: m_Task.Result);
				return true;
			}
			return false;
		}

		void Complete(Response r)
		{
			if (isDone) return;
			responseCode = r.code;
			error = r.result == Result.Success ? null : r.error;
			result = r.result;
			m_ResponseHeaders = r.headers ?? new Dictionary<string, string>();
			if (downloadHandler != null)
			{
				downloadHandler.m_Data = r.data ?? new byte[0];
				downloadHandler.isDone = true;
			}
			isDone = true;
			m_Pending = null;
			if (m_Operation != null)
			{
				m_Operation.m_Progress = 1f;
				m_Operation.m_Done = true;
				m_Operation.InvokeCompleted();
			}
		}
	}
}

namespace UnityEngine
{
	/// <summary>The old request API, on top of UnityWebRequest (GET, or POST with raw data). Yield it to wait.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly Networking.UnityWebRequest m_Request;

		public WWW(string url)
		{
			m_Request = Networking.UnityWebRequest.Get(url);
			m_Request.SendWebRequest();
		}

		public WWW(string url, byte[] postData)
		{
			m_Request = new Networking.UnityWebRequest(url, "POST", new Networking.DownloadHandlerBuffer(), new Networking.UploadHandlerRaw(postData));
			m_Request.SendWebRequest();
		}

		public string url { get { return m_Request.url; } }
		public bool isDone { get { return m_Request.isDone; } }
		public float progress { get { return m_Request.isDone ? 1f : 0f; } }
		public override bool keepWaiting { get { return !m_Request.isDone; } }

		public string error
		{
			get
			{
				if (!m_Request.isDone) return null;
				if (m_Request.result == Networking.UnityWebRequest.Result.ProtocolError)
					return m_Request.responseCode + " " + (m_Request.error ?? "");
				return m_Request.error;
			}
		}

		public string text { get { return m_Request.isDone && m_Request.downloadHandler != null ? (m_Request.downloadHandler.text ?? "") : ""; } }
		public byte[] bytes { get { return m_Request.isDone && m_Request.downloadHandler != null ? (m_Request.downloadHandler.data ?? new byte[0]) : new byte[0]; } }

		public System.Collections.Generic.Dictionary<string, string> responseHeaders
		{
			get { return m_Request.GetResponseHeaders() ?? new System.Collections.Generic.Dictionary<string, string>(); }
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s ?? ""); }

		public void Dispose() { }
	}
}
