// Stand-in for the Unity engine: WWW, a real HTTP(S) request run in the background (file:// URLs are read from disk; a bundle fetched
// by LoadFromCacheOrDownload is marked cached at its version once done), and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient();
		byte[] _bytes;
		string _error;
		volatile bool _done;
		public string url { get; private set; }

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				try { _bytes = File.ReadAllBytes(new Uri(url).LocalPath); } catch (Exception e) { _error = e.Message; }
				_done = true;
				return;
			}
			Task.Run(async () =>
			{
				try
				{
					var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
					if (postData != null) req.Content = new ByteArrayContent(postData);
					if (headers != null)
						foreach (KeyValuePair<string, string> h in headers)
							if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null) { req.Content.Headers.Remove(h.Key); req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
					using (HttpResponseMessage r = await http.SendAsync(req))
					{
						_bytes = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) _error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				catch (Exception e) { _error = e.Message; }
				_done = true;
			});
		}

		int cacheVersion = -1;
		public bool isDone { get { if (_done && cacheVersion >= 0) { if (_error == null) Caching.MarkCached(url, cacheVersion); cacheVersion = -1; } return _done; } }
		/// <summary>
		/// Progress jumps straight from 0 to 1 in this stub, whereas Unity's WWW reports fractional
		/// download progress while the request runs.
		/// </summary>
		public float progress { get { return _done ? 1f : 0f; } }
		public string error { get { return _done ? _error : null; } }
		public string text { get { return _done && _bytes != null ? Encoding.UTF8.GetString(_bytes) : ""; } }
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(_done ? _bytes : null); return t; } }
		public AssetBundle assetBundle { get { return _done && _error == null && _bytes != null ? new AssetBundle { name = url } : null; } }
		/// <summary>
		/// Dispose does nothing here, whereas Unity's WWW aborts a running request on Dispose; this
		/// background request keeps running.
		/// </summary>
		public void Dispose() { }
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url) { cacheVersion = version }; }
	}

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public byte[] data
		{
			get
			{
				var sb = new StringBuilder();
				foreach (KeyValuePair<string, string> f in fields) sb.Append(sb.Length > 0 ? "&" : "").Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}
}
