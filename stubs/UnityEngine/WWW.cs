// Stand-in for the Unity engine: WWW (real HTTP requests) and WWWForm.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public sealed class WWW : IDisposable
	{
		/// <summary>
		/// Each request here gives up after 15 seconds and reports the failure through error, while
		/// Unity's WWW offers no timeout setting.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		static readonly List<WWW> pending = new List<WWW>();
		static Dictionary<string, string> hosts = new Dictionary<string, string>();
		static WWW() { ReadSettings(); }

		// UNITY_WWW_HOSTS: "host=addr:port host2=addr:port" points named hosts at other addresses.
		internal static void ReadSettings()
		{
			pending.Clear();
			hosts = (Environment.GetEnvironmentVariable("UNITY_WWW_HOSTS") ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries)
				.Select(p => p.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
		}

		// Requests finish between frames, as if the network were faster than a frame.
		internal static void WaitPending()
		{
			foreach (var w in pending.ToArray()) { w.Wait(); pending.Remove(w); }
		}

		readonly Task task;
		byte[] _bytes = new byte[0];
		string _error;

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			HttpRequestMessage req;
			try
			{
				var u = new UriBuilder(url);
				string to;
				if (hosts.TryGetValue(u.Host, out to))
				{
					var parts = to.Split(':');
					u.Host = parts[0];
					if (parts.Length > 1) u.Port = int.Parse(parts[1]);
				}
				req = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, u.Uri);
				if (form != null) req.Content = new FormUrlEncodedContent(form.fields);
			}
			catch (Exception e) { _error = e.Message; task = Task.CompletedTask; return; }
			task = Run(req);
			pending.Add(this);
		}

		async Task Run(HttpRequestMessage req)
		{
			try
			{
				using (var resp = await client.SendAsync(req).ConfigureAwait(false))
				{
					_bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!resp.IsSuccessStatusCode) _error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
			}
			catch (Exception e) { _error = e.InnerException != null ? e.InnerException.Message : e.Message; }
		}

		void Wait() { try { task.Wait(); } catch (AggregateException) { } }

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { Wait(); return _error; } }
		public string text { get { Wait(); return Encoding.UTF8.GetString(_bytes); } }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, where Dispose aborts a download still in
		/// progress.
		/// </summary>
		public void Dispose() { }

		public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s, Encoding.UTF8); }
	}
}
