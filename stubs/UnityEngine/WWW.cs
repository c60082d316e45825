// Stand-in for the game engine's WWW download (Unity 4 era API): a real HTTP GET with .NET's
// HttpClient, which honours the http_proxy setting, so a run here can point the game's hosts at a
// server on this machine. It is done when made, so a coroutine that yields it resumes in the next
// frame.
using System;
using System.Net.Http;
using System.Text;
using System.IO;

namespace UnityEngine {
public class WWW {
	readonly byte[] body = new byte[0];
	public string error { get; private set; }

	public WWW(string url) {
		try {
			using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
			using (HttpResponseMessage response = client.Send(new HttpRequestMessage(HttpMethod.Get, url))) {
				MemoryStream read = new MemoryStream();
				response.Content.ReadAsStream().CopyTo(read);
				body = read.ToArray();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
		}
		catch (Exception e) { error = e.Message; }
	}

	public string text { get { return Encoding.UTF8.GetString(body); } }

	// Decoded from PNG; null when it is not one.
	public Texture2D texture {
		get {
			Texture2D t = new Texture2D(2, 2);
			return t.LoadImage(body) ? t : null;
		}
	}
}
}
