// Stand-in for the game's update server: serves one JSON version file over HTTP on 127.0.0.1 at a
// free port, for the start program and the tests (CheckApp.CheckUrl is pointed at Url). The content
// is the caller's; GET of the file's path answers 200 with it, any other path 404.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UpdateServer
{
	public class VersionServer : IDisposable
	{
		TcpListener listener;
		int requests;

		public string Json { get; set; }
		public string Url { get; private set; }
		public int Requests => requests;

		public void Start(string json, string fileName = "update.json")
		{
			Json = json;
			listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/" + fileName;
			new Thread(Serve) { IsBackground = true }.Start(listener);
		}

		void Serve(object state)
		{
			TcpListener l = (TcpListener)state;
			string path = new Uri(Url).AbsolutePath;
			try
			{
				while (true)
				{
					TcpClient client = l.AcceptTcpClient();
					try
					{
						NetworkStream stream = client.GetStream();
						StringBuilder head = new StringBuilder();
						byte[] buffer = new byte[4096];
						int n;
						while (!head.ToString().Contains("\r\n\r\n") && (n = stream.Read(buffer, 0, buffer.Length)) > 0)
							head.Append(Encoding.ASCII.GetString(buffer, 0, n));
						string[] request = head.ToString().Split(' ');
						bool found = request.Length > 1 && request[1].Split('?')[0] == path;
						if (found) Interlocked.Increment(ref requests);
						byte[] body = Encoding.UTF8.GetBytes(found ? Json ?? "" : "not found");
						string reply = "HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: "
							+ body.Length + "\r\nConnection: close\r\n\r\n";
						stream.Write(Encoding.ASCII.GetBytes(reply));
						stream.Write(body);
					}
					catch (System.IO.IOException) { }
					finally { client.Dispose(); }
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}

		public void Stop()
		{
			listener?.Stop();
			listener = null;
		}

		public void Dispose() { Stop(); }
	}
}
