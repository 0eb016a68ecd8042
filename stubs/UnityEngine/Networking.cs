// Stand-in for the Unity engine: UnityWebRequest (file:// read from disk, http(s):// through HttpClient).
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal byte[] m_Data;

		public string text { get { return m_Data == null ? null : Encoding.UTF8.GetString(m_Data); } }
	}

	public sealed class UnityWebRequestAsyncOperation : AsyncOperation
	{
	}

	// SendWebRequest starts the request; it completes at the end of a later frame, never at once: file:// reads
	// the file (a missing one is a connection error), http(s):// runs on a background task that the frames poll.
	public class UnityWebRequest
	{
		public enum Result
		{
			InProgress = 0,
			Success = 1,
			ConnectionError = 2,
			ProtocolError = 3
		}

		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

		UnityWebRequestAsyncOperation m_Operation;
		Task<UnityWebRequest> m_Task;
		int m_SentFrame;

		public static UnityWebRequest Get(string uri)
		{
			UnityWebRequest r = new UnityWebRequest();
			r.url = uri;
			return r;
		}

		public string url { get; set; }
		public DownloadHandler downloadHandler { get; } = new DownloadHandler();
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public long responseCode { get; private set; }
		public Result result { get; private set; } = Result.InProgress;

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (m_Operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its field cannot be altered");
			m_SentFrame = Time.s_FrameCount;
			m_Operation = new UnityWebRequestAsyncOperation();
			string u = url ?? "";
			if (u.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || u.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				m_Task = Task.Run(() => SendHttp(u));
			else
				m_Task = Task.FromResult(ReadFile(u));
			CoreRuntime.s_FramePollers.Add(Poll);
			return m_Operation;
		}

		UnityWebRequest Fail(string message)
		{
			result = Result.ConnectionError;
			error = message;
			return this;
		}

		UnityWebRequest ReadFile(string u)
		{
			try
			{
				if (!u.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) return Fail(u.Length == 0 ? "Malformed URL" : "Cannot resolve destination host");
				string path = new Uri(u).LocalPath;
				if (!File.Exists(path)) return Fail("Cannot connect to destination host");
				downloadHandler.m_Data = File.ReadAllBytes(path);
				responseCode = 200;
				result = Result.Success;
			}
			catch (Exception e)
			{
				Fail("Cannot connect to destination host (" + e.Message + ")");
			}
			return this;
		}

		async Task<UnityWebRequest> SendHttp(string u)
		{
			try
			{
				using (HttpResponseMessage resp = await s_Client.GetAsync(u).ConfigureAwait(false))
				{
					responseCode = (long)resp.StatusCode;
					downloadHandler.m_Data = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					result = resp.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
					if (!resp.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				Fail("Cannot connect to destination host (" + e.Message + ")");
			}
			return this;
		}

		// Called at the end of each frame; a request never completes in the frame it was sent.
		bool Poll()
		{
			if (Time.s_FrameCount <= m_SentFrame || !m_Task.IsCompleted) return false;
			isDone = true;
			m_Operation.m_Progress = 1f;
			m_Operation.m_Done = true;
			return true;
		}
	}
}
