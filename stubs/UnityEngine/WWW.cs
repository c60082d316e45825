// Stand-in for the game engine's WWW download (Unity 4 era API): a real HTTP GET with .NET's
// HttpClient, which honours the http_proxy setting, so a run here can point the game's hosts at a
// server on this machine. It is done when made, so a coroutine that yields it resumes in the next
// frame.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
public class WWW {
	readonly Task<(byte[] body, string error)> request;

	public WWW(string url) {
		request = Task.Run(() => Get(url));
		request.Wait();
	}

	static async Task<(byte[], string)> Get(string url) {
		try {
			using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
			using (HttpResponseMessage response = await client.GetAsync(url)) {
				byte[] body = await response.Content.ReadAsByteArrayAsync();
				return (body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
			}
		}
		catch (Exception e) { return (new byte[0], e.Message); }
	}

	public string error { get { return request.Result.error; } }
	public string text { get { return Encoding.UTF8.GetString(request.Result.body); } }

	// Decoded from PNG; null when it is not one.
	public Texture2D texture {
		get {
			Texture2D t = new Texture2D(2, 2);
			return t.LoadImage(request.Result.body) ? t : null;
		}
	}
}
}
