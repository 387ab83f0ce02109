// The host: builds what Unity's first scene holds, runs frames, and turns typed commands into touches.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// The Unity-style root object holds an AudioSource and the two manager components; the
		// engine then runs before the first command is read.
		GameObject main = new GameObject("Main");
		main.AddComponent<AudioSource>();
		main.AddComponent<SoundMgr>();
		main.AddComponent<ManagerMgr>();
		Engine.Run(2);

		// A file path given as the first argument replays a script; otherwise commands come from
		// standard input until input ends or "quit" is read.
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped without being echoed.
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			// rest is everything after the command word, so a click path may hold spaces, e.g.
			// "click Panel/Btn OK" gives "Panel/Btn OK"; drag splits on spaces, so its paths
			// cannot.
			string rest = line.Trim().Substring(words[0].Length).Trim();
			float seconds;
			int country;
			if (words[0] == "quit")
			{
				break;
			}
			else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
			{
				Engine.Wait(seconds);
			}
			else if (words[0] == "click" && rest.Length > 0)
			{
				UICamera.Click(rest);
				// A frame runs after each touch, so the touch's effects can be seen by the next
				// command.
				Engine.Frame();
			}
			else if (words[0] == "drag" && words.Length == 3)
			{
				UICamera.Drag(words[1], words[2]);
				Engine.Frame();
			}
			else if (words[0] == "map" && words.Length == 2 && int.TryParse(words[1], out country))
			{
				// A world map exists only once a game has built it; without one the frame is
				// skipped, and errors from ClickCountry are logged instead of ending the host.
				if (MapMgr.instance == null)
				{
					Console.WriteLine("no world map yet");
					continue;
				}
				try
				{
					MapMgr.instance.map.ClickCountry(country);
				}
				catch (Exception e)
				{
					Debug.LogError(e.GetType().Name + ": " + e.Message);
				}
				Engine.Frame();
			}
			else if (words[0] == "show")
			{
				Console.WriteLine(UICamera.Show(rest.Length > 0 ? rest : null));
			}
			else
			{
				Console.WriteLine("usage: wait S | click PATH | drag PATH TARGET | map N | show [PATH] | quit");
			}
		}
		return 0;
	}
}
