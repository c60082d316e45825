/*
 * The static initializer starts a loop that accepts connections for the life of the process and
 * serves each one on its own task. Binding to port 0 lets the system choose a free port, which
 * Proxy reports. Answer is read on every request, so tests can swap it at any time.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

// A server on 127.0.0.1 that the tests set as the proxy: it answers each URL with Answer's
// bytes, or 404 where Answer gives null.
static class Web {
	public static Func<string, byte[]> Answer = url => null;
	static readonly TcpListener listener = Listen();
	public static string Proxy { get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port; } }

	static TcpListener Listen() {
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		Task.Run(async () => {
			while (true) {
				TcpClient client = await l.AcceptTcpClientAsync();
				_ = Task.Run(() => Serve(client));
			}
		});
		return l;
	}

	static void Serve(TcpClient client) {
		using (client) {
			NetworkStream stream = client.GetStream();
			StreamReader reader = new StreamReader(stream);
			// A request sent through a proxy starts with "GET <absolute URL> HTTP/1.1", so the
			// second token is the full URL that Answer is matched against.
			string url = reader.ReadLine().Split(' ')[1];
			// Skips headers up to the blank line; any request body is never read.
			while (!string.IsNullOrEmpty(reader.ReadLine())) {}
			byte[] body = Answer(url) ?? new byte[0];
			// An empty body is also answered as 404.
			string head = (body.Length > 0 ? "200 OK" : "404 Not Found") + "\r\nContent-Length: " + body.Length;
			// Connection: close plus Content-Length lets the client know where the body ends, and
			// disposing the client closes the socket.
			stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + head + "\r\nConnection: close\r\n\r\n"));
			stream.Write(body);
		}
	}
}
