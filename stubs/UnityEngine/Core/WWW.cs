// Stand-in for the Unity engine (UnityEngine): WWW, an HTTP GET on a background task. The game's server
// ("telbezo.example") is reached at the address in the environment variable PIXELFORCE_SERVER (e.g.
// "http://127.0.0.1:8750"); without it that request fails at once.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		private const string GameServerHost = "telbezo.example";
		private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		private volatile bool m_IsDone;
		private byte[] m_Bytes = new byte[0];
		private string m_Error;

		public WWW(string url)
		{
			this.url = url;
			Uri uri = new Uri(url);
			if (uri.Host == GameServerHost)
			{
				string server = Environment.GetEnvironmentVariable("PIXELFORCE_SERVER");
				if (string.IsNullOrEmpty(server))
				{
					m_Error = "Cannot resolve destination host";
					m_IsDone = true;
					return;
				}
				uri = new Uri(new Uri(server), uri.PathAndQuery);
			}
			Task.Run(() => Fetch(uri));
		}

		private async Task Fetch(Uri uri)
		{
			try
			{
				using (HttpResponseMessage response = await s_Client.GetAsync(uri))
				{
					m_Bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = e.Message;
			}
			m_IsDone = true;
		}

		public string url { get; }
		public string error { get { return m_IsDone ? m_Error : null; } }
		public byte[] bytes { get { return m_IsDone ? m_Bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public override bool keepWaiting { get { return !m_IsDone; } }
	}
}
