// The host: does Unity's part. Starts the stand-in servers on host/data, loads LoginScene, runs
// frames, and reads one command a line from standard input:
//   tap <object> <method> [argument]   SendMessage to a named object (a tap on a button); @name, #n: see Run;
//                                      an object X[n] is the n-th active object named X
//   type <object> <text>               types text into the UIInput on that object, ended by the keyboard's done
//   drag <object> <dx> <dy>|@<onto>    a finger pressed on the object, moved by (dx, dy) or onto another object's point, and lifted
//   key <KeyCode>                      presses a key (Escape: the phone's back key)
//   touch <object> [<under>]           a finger down and up on an object: see Touch
//   push <NotifyClass>                 the chat server pushes the next notify of <NotifyClass>.json in the data folder
//   frames <n>                         runs n frames
//   labels                             prints the active labels of the screen
// The host ends when the game quits (Application.Quit). Its working folder, with the saved accounts and PlayerPrefs, stays between starts.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
	static StandInServers s_Servers;

	public static int Main(string[] args)
	{
		string root = GameDataFiles.FindRoot();
		string dataDir = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(root, "host", "data");
		// one working folder for every start, as a phone keeps its storage: the saved accounts (ResData/player_new.db) and PlayerPrefs stay
		string device = Path.Combine(Path.GetTempPath(), "plantwar-host");
		Directory.SetCurrentDirectory(GameDataFiles.Prepare(root, device));
		PlayerPrefs.KeepIn(Path.Combine(device, "PlayerPrefs"));
		using (s_Servers = new StandInServers(dataDir).StartDefault())
		{
			EngineLoop.LoadScene("LoginScene");
			Frames(50);
			string line;
			while (!Application.quitRequested && (line = Console.ReadLine()) != null)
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
			// the game's connection threads are foreground threads, as on the phone: end them with the program,
			// before the servers close under them
			Environment.Exit(0);
		}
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
			if (!Tap(target, call[0], call.Length < 2 ? null : call[1].StartsWith("@") ? Named(call[1].Substring(1))
				: call[1].StartsWith("#") ? int.Parse(call[1].Substring(1)) : (object)call[1])) Console.WriteLine("! " + words[1] + ": its collider is off");
			Frames(10);
			break;
		case "type":
			Type(Named(words[1]), words.Length > 2 ? words[2] : string.Empty);
			break;
		case "drag":
			// "@name" for the move: onto the point of that object (a team place)
			string[] by = words[2].Split(' ');
			GameObject dragged = Named(words[1]);
			if (!Drag(dragged, by[0].StartsWith("@") ? (Vector2)(Named(by[0].Substring(1)).transform.position - dragged.transform.position)
				: new Vector2(float.Parse(by[0], CultureInfo.InvariantCulture), float.Parse(by[1], CultureInfo.InvariantCulture)))) Console.WriteLine("! " + words[1] + ": its collider is off");
			break;
		case "key":
			Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			break;
		case "touch":
			GameObject on = Named(words[1]);
			if (!Touch(on, words.Length > 2 ? Named(words[2]) : on)) Console.WriteLine("! " + words[words.Length - 1] + ": its collider is off");
			Frames(10);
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
			Console.WriteLine("! commands: tap, type, drag, key, touch, push, frames, labels");
			break;
		}
	}

	// "X(Clone)[n]": the n-th active object of that name (1 the first), as the screen lists them; "path/X(Clone)[n]":
	// the n-th of those whose parent is the object at path
	static GameObject Named(string name)
	{
		int open = name.LastIndexOf('[');
		if (open > 0 && name.EndsWith("]"))
		{
			string plain = name.Substring(0, open);
			int n = int.Parse(name.Substring(open + 1, name.Length - open - 2));
			int slash = plain.LastIndexOf('/');
			Transform parent = slash > 0 ? Named(plain.Substring(0, slash)).transform : null;
			int seen = 0;
			foreach (GameObject each in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
				if (each.name == plain.Substring(slash + 1) && (parent == null || each.transform.parent == parent) && ++seen == n) return each;
			throw new ArgumentException("no active object " + name);
		}
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no active object " + name);
		return go;
	}

	/// a tap on an object: NGUI's ray reaches none that is hidden or whose collider is off
	public static bool Tap(GameObject target, string method, object arg = null)
	{
		if (!UIEventListener.Reachable(target)) return false;
		if (arg == null) target.SendMessage(method);
		else target.SendMessage(method, arg);
		return true;
	}

	/// typed text goes into the input that the object carries, and the keyboard's done hands it on (UIInput.Submit)
	public static void Type(GameObject on, string text)
	{
		UIInput[] inputs = on.GetComponents<UIInput>();
		if (inputs.Length == 0) throw new ArgumentException("no input on " + on.name);
		inputs[0].text = text;
		inputs[0].Submit();
	}

	/// a drag as NGUI sends it: the finger pressed on the object's point (OnPress(true)), a frame later moved by delta
	/// (OnDrag(delta), UICamera.lastTouchPosition), held there for some frames, then lifted (OnPress(false))
	public static bool Drag(GameObject target, Vector2 delta)
	{
		if (!UIEventListener.Reachable(target)) return false;
		UICamera.lastTouchPosition = target.transform.position;
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		Frames(1);
		UICamera.lastTouchPosition += delta;
		target.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
		Frames(10);
		target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		Frames(10);
		return true;
	}

	/// the pointer goes to the object's point, so that a ray through it hits the object's collider (a 3D building,
	/// the guide's target); NGUI sends press, release and click to the UI object under the finger: the object
	/// itself, or another (the main menu's full-screen FingerGesture, the guide's click rect)
	public static bool Touch(GameObject on, GameObject under)
	{
		Physics.pointed = on;
		Input.mousePosition = on.transform.position;
		if (!UIEventListener.Reachable(under)) return false;
		under.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		under.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		under.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// a key held for one frame, then let go
	public static void Key(KeyCode key)
	{
		Input.KeysDown.Add(key);
		Frames(1);
		Input.KeysDown.Remove(key);
		Frames(10);
	}

	/// runs frames, giving the network threads a moment of real time in each; none once the game quit
	public static void Frames(int n)
	{
		for (int i = 0; i < n && !Application.quitRequested; i++)
		{
			EngineLoop.RunFrame();
			Thread.Sleep(5);
		}
	}
}
