// Stands in for the Unity engine's WWW: a real HTTP GET (System.Net.Http, no proxy) that a coroutine
// can yield until it is done; `text`, `error` and `texture` are read once it is.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW {
		static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
		volatile bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;

		public WWW(string url) { Task.Run(() => Get(url)); }
		async Task Get(string url) {
			try {
				using(var r = await s_Client.GetAsync(url)) {
					m_Bytes = await r.Content.ReadAsByteArrayAsync();
					if(!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch(Exception e) { m_Error = e.Message; }
			m_Done = true;
		}

		public bool isDone { get { return m_Done; } }
		public string error { get { return m_Done ? m_Error : null; } }
		byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		// A new texture holding the answer's image.
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
	}
}
