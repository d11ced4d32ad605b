// Test helper: starts the server stand-in once on a free loopback port, boots the game through the start
// (player/) with a fresh data folder, and runs the player's commands.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestGame
{
	public static readonly string Root = typeof(TestGame).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "RepoRoot").Value;
	static Process server;
	public static string ServerUrl;

	/// <summary>Boots the game as the start does, with a fresh GAME_DATA_DIR (or the one given, to restart on saved data).</summary>
	public static string Boot(string dataDir = null)
	{
		StartServer();
		dataDir = dataDir ?? Directory.CreateTempSubdirectory("gamedata").FullName;
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Player.Boot(Path.Combine(Root, "data", "settings.json"));
		return dataDir;
	}

	/// <summary>Runs the commands in turn; answers what the last one printed.</summary>
	public static string Run(params string[] commands)
	{
		string output = "";
		foreach (string c in commands)
			output = Player.Run(c);
		return output;
	}

	public static string Show(string name = null) => Run(name == null ? "show" : "show " + name);

	/// <summary>Licence C passed, both courses with gold: the other modes open.</summary>
	public static void PassLicenceC()
	{
		GameManager.Instance.LicenseCoursePassed(VehicleClass.C, 0, 10f, CupType.Gold, true);
		GameManager.Instance.LicenseCoursePassed(VehicleClass.C, 1, 10f, CupType.Gold, true);
	}

	/// <summary>Lets frames pass until the player's car plays back its recording (a replay's or demo's countdown over).</summary>
	public static void UntilPlayback()
	{
		for (int i = 0; i < 400 && LevelManager.Instance.player.replayer.state != ReplayState.Playbacking; i++)
			UnityEngine.EngineLoop.Frame();
	}

	/// <summary>Lets frames pass until the run starts (its countdown over), not a frame more.</summary>
	public static void UntilStarted()
	{
		for (int i = 0; i < 400 && LevelManager.Instance.levelState != LevelState.Started; i++)
			UnityEngine.EngineLoop.Frame();
	}

	/// <summary>Runs ACT with the game's server replaced by one that answers each request with ANSWER's bytes.</summary>
	public static void WithServer(Func<HttpListenerRequest, byte[]> answer, Action act)
	{
		string url = "http://127.0.0.1:" + FreePort() + "/";
		using (HttpListener server = new HttpListener())
		{
			server.Prefixes.Add(url);
			server.Start();
			Task.Run(() =>
			{
				while (server.IsListening)
				{
					HttpListenerContext c = server.GetContext();
					c.Response.OutputStream.Write(answer(c.Request));
					c.Response.Close();
				}
			});
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
			try
			{
				act();
			}
			finally
			{
				Environment.SetEnvironmentVariable("GAME_SERVER_URL", ServerUrl);
			}
		}
	}

	static int FreePort()
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		return port;
	}

	static void StartServer()
	{
		if (server != null)
			return;
		int port = FreePort();
		ServerUrl = "http://127.0.0.1:" + port;
		// The server lives while this test process does: a shell stops it (and dotnet run's child) once we are gone.
		string run = $"dotnet run --no-build --project '{Path.Combine(Root, "stubs", "GameServer")}' -- --urls {ServerUrl}";
		ProcessStartInfo start = new ProcessStartInfo("sh")
		{
			ArgumentList = { "-c", $"{run} & s=$!; while kill -0 {Environment.ProcessId} 2>/dev/null; do sleep 1; done; pkill -P $s; kill $s" },
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		server = Process.Start(start);
		server.OutputDataReceived += (s, e) => { };
		server.ErrorDataReceived += (s, e) => { };
		server.BeginOutputReadLine();
		server.BeginErrorReadLine();
		for (int i = 0; i < 300; i++)
		{
			try
			{
				using (TcpClient c = new TcpClient("127.0.0.1", port))
					break;
			}
			catch (SocketException)
			{
				Thread.Sleep(100);
			}
		}
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", ServerUrl);
	}
}
