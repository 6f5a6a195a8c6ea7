// The host: does Unity's part. Starts the stand-in servers on host/data, loads LoginScene, runs
// frames, and reads one command a line from standard input:
//   tap <object> <method> [argument]   SendMessage to a named object (a tap on a button); @name, #n: see Run;
//                                      an object X[n] is the n-th active object named X
//   type <object> <text>               types text into the UIInput on that object
//   frames <n>                         runs n frames
//   labels                             prints the active labels of the screen
//   push <NotifyClass>                 the chat server pushes the next notify of <NotifyClass>.json in the data folder
using System;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
	static StandInServers s_Servers;

	public static int Main(string[] args)
	{
		string root = GameDataFiles.FindRoot();
		string dataDir = args.Length > 0 ? args[0] : Path.Combine(root, "host", "data");
		Directory.SetCurrentDirectory(GameDataFiles.Prepare(root));
		using (s_Servers = new StandInServers(dataDir).StartDefault())
		{
			EngineLoop.LoadScene("LoginScene");
			Frames(50);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0 || words[0].StartsWith("#")) continue;
				try
				{
					Run(words);
				}
				catch (Exception e)
				{
					Console.WriteLine("! " + e.Message);
				}
			}
		}
		// the game's connection threads are foreground threads, as on the phone: end them with the program
		Environment.Exit(0);
		return 0;
	}

	static void Run(string[] words)
	{
		switch (words[0])
		{
		case "tap":
			GameObject target = Named(words[1]);
			string[] call = words[2].Split(' ', 2);
			// an argument "@name" is the active object of that name, "#n" the number n (NGUI's senders pass these)
			if (call.Length > 1 && call[1].StartsWith("@")) target.SendMessage(call[0], Named(call[1].Substring(1)));
			else if (call.Length > 1 && call[1].StartsWith("#")) target.SendMessage(call[0], int.Parse(call[1].Substring(1)));
			else if (call.Length > 1) target.SendMessage(call[0], call[1]);
			else target.SendMessage(call[0]);
			Frames(10);
			break;
		case "type":
			Named(words[1]).GetComponent<UIInput>().text = words.Length > 2 ? words[2] : string.Empty;
			break;
		case "frames":
			Frames(int.Parse(words[1]));
			break;
		case "push":
			// another player's action: the server sends an unasked notify, read from the data folder
			s_Servers.Push(words[1]);
			Frames(10);
			break;
		case "labels":
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
			{
				if (label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.text))
				{
					Console.WriteLine(label.name + ": " + label.text);
				}
			}
			break;
		default:
			Console.WriteLine("! commands: tap, type, frames, labels, push");
			break;
		}
	}

	// "X(Clone)[n]": the n-th active object of that name (1 the first), as the screen lists them
	static GameObject Named(string name)
	{
		GameObject go = GameObject.Find(name);
		int open = name.LastIndexOf('[');
		if (go == null && open > 0 && name.EndsWith("]"))
		{
			string plain = name.Substring(0, open);
			int n = int.Parse(name.Substring(open + 1, name.Length - open - 2));
			int seen = 0;
			foreach (GameObject each in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
				if (each.name == plain && ++seen == n) return each;
		}
		if (go == null) throw new ArgumentException("no active object " + name);
		return go;
	}

	/// runs frames, giving the network threads a moment of real time in each
	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			EngineLoop.RunFrame();
			Thread.Sleep(5);
		}
	}
}
