// The start: options, scene 0, then the typed commands of README.md, one a line, until quit or the end of input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using PRIDALIN;
using PRIDALIN.Ads;

public static class Program
{
	/// <summary>
	/// Options: --data DIR (PlayerPrefs file and persistentDataPath, default ./data), --seed N (Random).
	/// </summary>
	public static void Main(string[] args)
	{
		string data = "data";
		int seed = 0;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
		}
		Host.Reset(Path.GetFullPath(data), seed);
		Scenes.Install();
		Host.LoadScene(0);
		string line;
		while (!Commands.Ended && (line = Console.ReadLine()) != null)
			Console.Write(Commands.Run(line));
	}
}

/// <summary>
/// The typed commands; Run returns what a command prints (look), so tests drive the same input.
/// </summary>
public static class Commands
{
	static bool quit;
	static int adsSeen, urlsSeen, notesSeen;

	public static bool Ended => quit || Host.QuitRequested;

	/// <summary>
	/// Forgets what was reported (a new engine after Host.Reset; Scenes.Install calls it).
	/// </summary>
	public static void Clear()
	{
		quit = false;
		adsSeen = urlsSeen = notesSeen = 0;
	}

	public static string Run(string line)
	{
		var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		float F(int i) => w.Length > i ? float.Parse(w[i], CultureInfo.InvariantCulture) : 0;
		switch (w[0])
		{
			case "tap": return Tap(line.Trim().Substring(3).Trim());
			case "touch": Touch(F(1), F(2)); break;
			case "wait": Host.Run(F(1)); break;
			case "back": Host.KeyUp(KeyCode.Escape); Host.Frame(); break;
			case "pause": Host.ApplicationPause(true); break;
			case "resume": Host.ApplicationPause(false); break;
			case "look": return Look();
			case "quit": quit = true; break;
			default: return "unknown command: " + line + "\n";
		}
		return "";
	}

	/// <summary>
	/// A finger down on the active object NAME (or the first whose name starts with NAME) that a camera
	/// shows, at its screen point in that camera; up again on the next frame.
	/// </summary>
	public static string Tap(string name)
	{
		foreach (bool exact in new[] { true, false })
			foreach (var go in Host.Objects())
				if (exact ? go.name == name : go.name.StartsWith(name))
					foreach (var cam in Host.Cameras())
						if (Host.Sees(cam, go))
						{
							Vector2 p = cam.WorldToScreenPoint(go.transform.position);
							Host.SetMouse(p, true, false);
							Host.SetTouch(Vector2.zero);
							Host.Frame();
							Host.SetMouse(p, false, true);
							Host.SetTouch(Vector2.zero);
							Host.Frame();
							return "";
						}
		return "nothing seen named " + name + "\n";
	}

	/// <summary>
	/// One finger held for SECONDS of game time, moving DX pixels a frame.
	/// </summary>
	public static void Touch(float seconds, float dx)
	{
		int n = Math.Max(2, (int)Math.Round(seconds / Host.Step));
		for (int i = 0; i < n; i++)
		{
			Host.SetTouch(i == 0 ? Vector2.zero : new Vector2(dx, 0));
			Host.Frame();
		}
	}

	/// <summary>
	/// What the screen shows: the UI camera's position, per camera the labels and tappable objects it
	/// sees, then what the stand-ins reported since the last look.
	/// </summary>
	public static string Look()
	{
		var s = new StringBuilder();
		var ui = UIScript.UIScriptInstance;
		s.AppendLine(ui ? "UI camera at " + V(ui.transform.position) + ", sound " + (AudioListener.volume > 0 ? "on" : "off") : "UI camera: none (scene 0)");
		foreach (var cam in Host.Cameras())
		{
			var seen = Host.Objects().Where(go => Host.Sees(cam, go))
				.OrderBy(go => -Math.Round(cam.WorldToScreenPoint(go.transform.position).y / 10))
				.ThenBy(go => cam.WorldToScreenPoint(go.transform.position).x).ToList();
			var labels = seen.Select(go => go.GetComponent<TextMesh>()).Where(t => t && t.text != "")
				.Select(t => t.name + "=\"" + t.text.Replace("\n", "\\n") + "\"");
			var taps = seen.Where(go => go.GetComponent<Collider>() && go.GetComponent<Collider>().enabled)
				.GroupBy(go => go.name).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key);
			s.AppendLine("camera " + cam.name + ":");
			s.AppendLine("  labels: " + string.Join(", ", labels));
			s.AppendLine("  tappable: " + string.Join(", ", taps));
		}
		int ads = PRIDALINAdmanager.Instance.InterstitialsShown;
		if (ads > adsSeen) s.AppendLine("interstitials shown: " + (ads - adsSeen));
		adsSeen = ads;
		for (; urlsSeen < Host.OpenedUrls.Count; urlsSeen++) s.AppendLine("URL opened: " + Host.OpenedUrls[urlsSeen]);
		var notes = PRIDALINAndroidNotification.Instance.Scheduled;
		for (; notesSeen < notes.Count; notesSeen++) s.AppendLine("notification scheduled: " + notes[notesSeen]);
		if (Host.QuitRequested) s.AppendLine("quit");
		return s.ToString();
	}

	static string V(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
}
