/*
 * Tests the HTTP requests in WYDataService and the socket link in WYSocketService and
 * WYMessageProcessing against local HttpListener and TcpListener servers. Small subclasses act as
 * the game callers: one stores each request's outcome, one supplies the address and counts
 * reconnect errors, and one records each message it handles. The helpers get a free loopback port
 * by binding a socket to port 0. The socket tests read frames with a 4-byte length prefix and
 * write back messages that end in '&'. They step the Host in between so that the engine's
 * coroutines and updates run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// WYDataService's requests and WYSocketService with WYMessageProcessing, against listeners on
// 127.0.0.1 that the tests start. Both services are bases a game service derives from; the classes
// below are such callers, with the address as their setting.
public class CallsDataService : WYDataService
{
	public string url;
	/// <summary>
	/// Stays null until the callback fires; the tests set it back to null before each new request.
	/// </summary>
	public (bool ok, string body)? result;
	void Done(bool ok, string body) { result = (ok, body); }
	public void Post(string path, Dictionary<string, string> form) { StartCoroutine(requestData_Post(url + path, form, Done)); }
	public void Get(string path, Dictionary<string, string> query) { StartCoroutine(requestData_Get(url + path, query, Done)); }
	public void UniDeal(string path, Dictionary<string, string> form) { StartCoroutine(requestData_UniDeal(url + path, form, Done)); }
}

public class CallsSocketService : WYSocketService
{
	public string url; public int port; public int errors;
	protected override void splitSocketUrl() { socketUrl = url; socketPort = port; }
	/// <summary>
	/// Sends head 1 with body "player", which the server reads as the frame "1@player".
	/// </summary>
	protected override void loginSocket() { sendLoginMessage(1, "player"); }
	public override void reconnError() { errors++; }
}

public class CallsMessageProcessing : WYMessageProcessing
{
	public readonly List<string> got = new List<string>();
	/// <summary>
	/// Records the message as "head:body" and then passes it on to the base handling.
	/// </summary>
	protected override bool dealMessage(int head, string str) { got.Add(head + ":" + str); return base.dealMessage(head, str); }
}

[Collection("engine")]
public class NetworkTests
{
	// a local port held bound but not listening: a connection to it is refused
	static Socket ClosedPort(out int port)
	{
		var s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		s.Bind(new IPEndPoint(IPAddress.Loopback, 0));
		port = ((IPEndPoint)s.LocalEndPoint).Port;
		return s;
	}

	// an HTTP listener answering each request with `answer(method, path?query, body)`
	static HttpListener Http(out string url, Func<string, string, string, string> answer)
	{
		// Binds briefly to learn a free port, then releases it so the HttpListener can take it.
		using (ClosedPort(out int port)) url = "http://127.0.0.1:" + port + "/";
		var http = new HttpListener();
		http.Prefixes.Add(url);
		http.Start();
		Task.Run(() =>
		{
			// GetContext throws once the listener is disposed, Next turns that into null, and the
			// loop ends; each response is closed after it is written.
			for (HttpListenerContext ctx; (ctx = Next(http)) != null; ctx.Response.Close())
				ctx.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer(ctx.Request.HttpMethod, ctx.Request.Url.PathAndQuery, new StreamReader(ctx.Request.InputStream).ReadToEnd())));
		});
		return http;
	}

	static HttpListenerContext Next(HttpListener http) { try { return http.GetContext(); } catch { return null; } }

	static CallsDataService Requests(string url)
	{
		Host.Reset();
		CallsDataService svc = Host.Build<CallsDataService>();
		// Sets a request timeout of 5 on the service.
		svc.url = url; svc.outTime = 5;
		return svc;
	}

	[Fact]
	public void DataService_Post_SendsTheForm_StateOneIsSuccess()
	{
		// A form is sent as a URL-encoded POST body, with the Chinese value percent-encoded as
		// UTF-8; a JSON answer with state 1 comes back as success with the whole body.
		var seen = new ConcurrentQueue<string>();
		using HttpListener http = Http(out string url, (m, p, b) => { seen.Enqueue(m + " " + p + " " + b); return "{\"state\":1,\"data\":\"ok\"}"; });
		CallsDataService svc = Requests(url);
		svc.Post("save", new Dictionary<string, string> { { "id", "7" }, { "name", "关卡" } });
		Assert.True(Host.RunUntil(() => svc.result != null, 10));
		Assert.Equal((true, "{\"state\":1,\"data\":\"ok\"}"), svc.result.Value);
		Assert.Equal("POST /save id=7&name=" + Uri.EscapeDataString("关卡"), seen.Single());
	}

	[Fact]
	public void DataService_Get_JoinsTheQuery_AnyAnswerIsSuccess()
	{
		using HttpListener http = Http(out string url, (m, p, b) => m + " " + p);
		// The GET query is joined as ?page=2&size=10, and a plain-text answer still counts as
		// success.
		CallsDataService svc = Requests(url);
		svc.Get("list", new Dictionary<string, string> { { "page", "2" }, { "size", "10" } });
		Assert.True(Host.RunUntil(() => svc.result != null, 10));
		Assert.Equal((true, "GET /list?page=2&size=10"), svc.result.Value);
	}

	[Fact]
	public void DataService_UniDeal_ChecksTheState()
	{
		using HttpListener http = Http(out string url, (m, p, b) => "{\"state\":1}");
		CallsDataService svc = Requests(url);
		svc.UniDeal("deal", new Dictionary<string, string>());
		Assert.True(Host.RunUntil(() => svc.result != null, 10));
		Assert.Equal((true, "{\"state\":1}"), svc.result.Value);
	}

	[Fact]
	public void DataService_OtherStateOrNoJsonFails_WithTheBody_RefusedConnectionFailsEmpty()
	{
		using HttpListener http = Http(out string url, (m, p, b) => p.Contains("zero") ? "{\"state\":0}" : "not json");
		// A JSON answer whose state is 0, or an answer that is not JSON, fails with the body; a
		// refused connection fails with "".
		CallsDataService svc = Requests(url);
		foreach (string path in new[] { "zero", "text" })
		{
			svc.result = null;
			svc.Post(path, new Dictionary<string, string>());
			Assert.True(Host.RunUntil(() => svc.result != null, 10));
			Assert.Equal((false, path == "zero" ? "{\"state\":0}" : "not json"), svc.result.Value);
		}
		using Socket closed = ClosedPort(out int port);
		svc.url = "http://127.0.0.1:" + port + "/";
		foreach (Action request in new Action[] { () => svc.Post("a", new Dictionary<string, string>()), () => svc.Get("a", new Dictionary<string, string>()) })
		{
			svc.result = null;
			request();
			Assert.True(Host.RunUntil(() => svc.result != null, 10));
			Assert.Equal((false, ""), svc.result.Value);
		}
	}

	// ---- socket ----
	static string ReadFrame(Stream s)
	{
		byte[] len = new byte[4];
		s.ReadExactly(len, 0, 4);
		// The length prefix is big-endian: bytes 0,0,0,8 give an 8-byte body such as "1@player".
		// ReadExactly throws at end of stream, which ends the reader task.
		byte[] data = new byte[(len[0] << 24) | (len[1] << 16) | (len[2] << 8) | len[3]];
		s.ReadExactly(data, 0, data.Length);
		return Encoding.UTF8.GetString(data);
	}

	static bool Until(Func<bool> condition)
	{
		// Makes up to 250 host steps with 20 ms sleeps in between, about 5 s, and then checks once
		// more.
		for (int i = 0; i < 250 && !condition(); i++) { Host.Step(); Thread.Sleep(20); }
		return condition();
	}

	static CallsSocketService Socket(int port)
	{
		Host.Reset();
		CallsSocketService svc = Host.Build<CallsSocketService>();
		// With a heartbeat interval of 0, the heartbeat goes out right after login; the processing
		// object is wired to the service in both directions.
		svc.url = "127.0.0.1"; svc.port = port; svc.heartbeatInterval = 0;
		svc.wMessageProcessing = svc.gameObject.AddComponent<CallsMessageProcessing>();
		svc.wMessageProcessing.wSocketService = svc;
		return svc;
	}

	[Fact]
	public void SocketService_LogsIn_SendsFramedMessages_HeartbeatWaitsForItsReply_DeliversReplies()
	{
		var server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		CallsSocketService svc = Socket(((IPEndPoint)server.LocalEndpoint).Port);
		var frames = new ConcurrentQueue<string>();
		// A message queued before connecting goes out after the login, so the frames arrive as
		// login, queued message, heartbeat.
		svc.sendMessageStr(2, "关卡9"); // queued before the connection
		svc.creatConn();
		using TcpClient client = server.AcceptTcpClient();
		NetworkStream stream = client.GetStream();
		Task.Run(() => { try { while (true) frames.Enqueue(ReadFrame(stream)); } catch { } });
		Assert.True(Until(() => frames.Count >= 3));
		Assert.Equal(new[] { "1@player", "2@关卡9", "-100@" }, frames.Take(3));
		Thread.Sleep(200); Host.Step(3);
		Assert.Equal(3, frames.Count); // no new heartbeat while the reply is awaited
		// Two '&'-ended messages in one write; answering the heartbeat "-100@" lets the next
		// heartbeat go out.
		byte[] reply = Encoding.UTF8.GetBytes("5@金钗&-100@&");
		stream.Write(reply, 0, reply.Length);
		Assert.True(Until(() => frames.Count >= 4));
		Assert.Equal("-100@", frames.Last());
		Assert.Equal(new[] { "5:金钗", "-100:" }, ((CallsMessageProcessing)svc.wMessageProcessing).got);
		// a character split between two 1024-byte reads arrives whole
		byte[] longReply = Encoding.UTF8.GetBytes("6@" + new string('a', 1021) + "金&");
		stream.Write(longReply, 0, 1024);
		Thread.Sleep(200);
		stream.Write(longReply, 1024, longReply.Length - 1024);
		Assert.True(Until(() => ((CallsMessageProcessing)svc.wMessageProcessing).got.Count >= 3));
		Assert.Equal("6:" + new string('a', 1021) + "金", ((CallsMessageProcessing)svc.wMessageProcessing).got[2]);
		svc.closeConn();
		Host.Step();
		// Closing must raise no reconnect error and log no host error.
		Assert.Equal((0, 0), (svc.errors, Host.Errors.Count));
		server.Stop();
	}

	[Fact]
	public void SocketService_RefusedConnection_ReportsReconnError()
	{
		using Socket closed = ClosedPort(out int port);
		CallsSocketService svc = Socket(port);
		svc.creatConn();
		Assert.True(Until(() => svc.errors > 0));
		// The refused connection is reported exactly once.
		Assert.Equal(1, svc.errors);
		svc.closeConn();
	}

	[Fact]
	public void MessageProcessing_JoinsPiecesUntilAmpersand_SplitsLines_DropsAMessageWithoutHead()
	{
		Host.Reset();
		CallsMessageProcessing mp = Host.Build<CallsMessageProcessing>();
		// "2@b" has no closing '&' yet, so it waits in the buffer and only 1:a is handled.
		mp.dealMessage("1@a&2@b");
		Assert.Equal(new[] { "1:a" }, mp.got);
		// This completes 2 as "bc" and handles 3 as "de", with the line break removed.
		mp.dealMessage("c&3@d\ne&"); // line breaks are dropped
		// "noHead" has no '@' and is dropped, while 5:f still goes through; an empty string adds
		// nothing.
		mp.dealMessage("noHead&5@f&");
		mp.dealMessage("");
		Assert.Equal(new[] { "1:a", "2:bc", "3:de", "5:f" }, mp.got);
	}
}
