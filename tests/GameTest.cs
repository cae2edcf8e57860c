// Each test: a fresh engine and data folder, the example's scenes, the typed commands; the promotion
// service stand-in runs on 127.0.0.1 for the whole run and is reached through a proxy setting.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	// A port of this test run's own, so no other run's server is met.
	static readonly int Port = FreePort();
	static Process server;
	protected readonly string Data = Path.Combine(Path.GetTempPath(), "kids-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest(int seed = 1)
	{
		StartServer();
		Start(seed);
	}

	/// <summary>A start of the app on the same data folder: launch, scene 0, frames until scene 1 is up.</summary>
	protected void Start(int seed = 1)
	{
		Host.Reset(Data, seed);
		Scenes.Install();
		Host.LoadScene(0);
		Host.Output = line => Log += line + "\n";
	}

	protected string Log = "";

	/// <summary>Runs the typed commands, one a line, and returns what they print.</summary>
	protected string Do(params string[] lines) => string.Concat(lines.Select(Commands.Run));

	/// <summary>From launch to the home screen with the start alert closed.</summary>
	protected void Home()
	{
		Do("wait 6");
		if (Seen("PRIDALINStartAlert_No_Btn")) Do("tap PRIDALINStartAlert_No_Btn", "wait 1");
	}

	protected static bool Seen(string name) => Host.Objects().Any(g => g.name == name && Host.Cameras().Any(c => Host.Sees(c, g)));
	protected static Vector3 UICamera => UIScript.UIScriptInstance.transform.position;
	protected static T Find<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectOfType(typeof(T));

	protected static void StartServer()
	{
		if (server != null && !server.HasExited) return;
		// The test's frames block a pool thread while a request is under way; enough threads that the request itself never waits for one.
		ThreadPool.SetMinThreads(16, 16);
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + Port);
		server = Process.Start(new ProcessStartInfo("python3", Path.Combine(Root(), "stubs", "PromotionServer", "server.py") + " " + Port)
			{ RedirectStandardError = true, RedirectStandardOutput = true });
		server.BeginErrorReadLine();
		for (int i = 0; i < 50 && !Listening(); i++) Thread.Sleep(100);
		AppDomain.CurrentDomain.ProcessExit += (s, e) => StopServer();
	}

	protected static void StopServer()
	{
		if (server != null && !server.HasExited) { server.Kill(); server.WaitForExit(); }
	}

	static string Root([CallerFilePath] string file = "") => Path.GetDirectoryName(Path.GetDirectoryName(file));

	static int FreePort()
	{
		var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	static bool Listening()
	{
		try { using (var c = new System.Net.Sockets.TcpClient("127.0.0.1", Port)) return true; }
		catch (Exception) { return false; }
	}

	public void Dispose()
	{
		try { Directory.Delete(Data, true); } catch (Exception) { }
	}
}
