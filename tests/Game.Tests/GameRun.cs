// Test helper: plays the game from its start on the stand-in servers, as the host does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameRun : IDisposable
{
	/// <summary>
	/// One server set serves the whole process. The first run starts it, and every run, the first
	/// included, points it at its own DataDir through Reset.
	/// </summary>
	static StandInServers s_Servers;
	static readonly string s_Root = GameDataFiles.FindRoot();
	public readonly string DataDir;

	public StandInServers Server { get { return s_Servers; } }

	/// a fresh game: static state as at start, a new working folder, the servers answering from DataDir
	public GameRun()
	{
		EngineLoop.Reset();
		PlayerPrefs.DeleteAll();
		// Logs stay quiet unless GAME_LOG is set in the environment.
		Debug.Quiet = Environment.GetEnvironmentVariable("GAME_LOG") == null;
		DataDir = Directory.CreateTempSubdirectory("plantwar-data").FullName;
		// The working folder is process-wide, as are the statics and the single server set, which
		// is why the assembly turns off parallel test runs.
		Directory.SetCurrentDirectory(GameDataFiles.Prepare(s_Root));
		ResetStatics();
		if (s_Servers == null)
		{
			s_Servers = new StandInServers(DataDir).StartDefault();
		}
		s_Servers.Reset(DataDir);
	}

	static List<(FieldInfo field, object value)> s_Statics;

	/// every static field of the game's classes back to its value at start (a new process, as on the phone)
	static void ResetStatics()
	{
		// The snapshot is taken once, by the first run, before any scene has loaded. Every later
		// run restores from it.
		if (s_Statics == null)
		{
			s_Statics = new List<(FieldInfo, object)>();
			foreach (Type t in typeof(LoginSceneManager).Assembly.GetTypes())
			{
				// Open generic types are skipped, because their statics exist only per constructed
				// type.
				if (t.ContainsGenericParameters) continue;
				// Class constructors run first so that the snapshot holds the initialized values.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Constants have no storage to reset. Collections are stored as copies, so
					// changes to the live ones leave the snapshot as it was.
					if (!f.IsLiteral) s_Statics.Add((f, Copy(f.GetValue(null))));
				}
			}
		}
		foreach ((FieldInfo f, object value) in s_Statics)
		{
			object now = f.GetValue(null);
			// Lists and dictionaries are refilled in place rather than replaced, so readonly
			// fields and any other holder of the same object see the start contents. Arrays are
			// fixed-size and take the plain path.
			if (now is System.Collections.IList list && value is System.Collections.IList first && !(now is Array))
			{
				list.Clear();
				foreach (object item in first) list.Add(item);
			}
			else if (now is System.Collections.IDictionary map && value is System.Collections.IDictionary firstMap)
			{
				map.Clear();
				foreach (System.Collections.DictionaryEntry e in firstMap) map.Add(e.Key, e.Value);
			}
			else if (!f.IsInitOnly)
			{
				// Other readonly fields keep their current value. The rest get a fresh copy, so
				// the snapshot's own collection is never handed out.
				f.SetValue(null, Copy(value));
			}
		}
	}

	/// <summary>
	/// This is a shallow copy: a new list (not an array) or dictionary of the same type holding the
	/// same items. Any other value comes back as it is. The type needs a parameterless constructor.
	/// </summary>
	static object Copy(object value)
	{
		if (value is System.Collections.IList list && !(value is Array))
		{
			System.Collections.IList copy = (System.Collections.IList)Activator.CreateInstance(value.GetType());
			foreach (object item in list) copy.Add(item);
			return copy;
		}
		if (value is System.Collections.IDictionary map)
		{
			System.Collections.IDictionary copy = (System.Collections.IDictionary)Activator.CreateInstance(value.GetType());
			foreach (System.Collections.DictionaryEntry e in map) copy.Add(e.Key, e.Value);
			return copy;
		}
		return value;
	}

	/// writes the server's answer for one response class (see stubs/Servers)
	public void Data(string respClass, string json)
	{
		File.WriteAllText(Path.Combine(DataDir, respClass + ".json"), json);
	}

	/// the host's answer for one response class, with the test's fields merged in, as this test's answer
	public void HostData(string respClass, string json, MergeArrayHandling arrays = MergeArrayHandling.Concat)
	{
		JObject data = JObject.Parse(File.ReadAllText(Path.Combine(s_Root, "host", "data", respClass + ".json")));
		// The test's properties override the host's, and nested objects merge. For arrays, host
		// [1] and test [2] give [1,2] with Concat and [2] with Replace.
		data.Merge(JObject.Parse(json), new JsonMergeSettings { MergeArrayHandling = arrays });
		Data(respClass, data.ToString());
	}

	public void Answer(object response) { s_Servers.Answer(response); }

	public List<T> Sent<T>() { return s_Servers.RequestsOf<T>(); }

	public void Start(string scene = "LoginScene")
	{
		EngineLoop.LoadScene(scene);
		Frames(1);
	}

	/// runs frames, with a moment of real time for the network threads, until the condition holds
	public bool RunUntil(Func<bool> condition, int maxFrames = 1500)
	{
		// The condition is checked before each frame and once more after the last. So 1500 frames
		// mean at least 3 seconds of sleep before giving up.
		for (int i = 0; i < maxFrames; i++)
		{
			if (condition()) return true;
			EngineLoop.RunFrame();
			Thread.Sleep(2);
		}
		return condition();
	}

	public void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			EngineLoop.RunFrame();
			Thread.Sleep(2);
		}
	}

	/// the first live component of the type, or null
	public T Find<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
	}

	/// a tap, as the host's tap: SendMessage to the object the component sits on, unless it is hidden or its collider is off (then false)
	public bool Tap(Component on, string method, object arg = null) { return Program.Tap(on.gameObject, method, arg); }

	/// a tap on the shown text dialog's button: the first (OK, the left of two) or the second (the right of two)
	public void TapDialog(bool second = false)
	{
		DialogText dialog = Find<DialogText>();
		Tap(second ? dialog.UI_TwoBtn_Right : dialog.UI_OneBtn_Group.activeSelf ? dialog.UI_OneBtn_Center : dialog.UI_TwoBtn_Left, "OnClick");
	}

	/// typed text, as the host's type: into the input that the object carries, ended by the keyboard's done
	public void Type(Component on, string text) { Program.Type(on.gameObject, text); }

	/// a drag on the object, as the host's drag
	public bool Drag(Component on, Vector2 delta) { return Program.Drag(on.gameObject, delta); }

	/// a key press, as the host's key
	public void Key(KeyCode key) { Program.Key(key); }

	/// a finger down and up on an object, as the host's touch
	public void Touch(GameObject on, GameObject under = null) { Program.Touch(on, under ?? on); }

	/// a tap on one of the main menu's buildings (instance, petshop, match, gold, rank, mysterycave, worldboss, gem)
	public void TouchBuilding(string item)
	{
		Touch(GameObject.Find("3DButton/" + item), GameObject.Find("FingerGesture"));
	}

	/// the text of the active labels of the screen
	public List<string> Labels()
	{
		List<string> texts = new List<string>();
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
		{
			// Hidden labels and empty labels are left out.
			if (label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.text)) texts.Add(label.text);
		}
		return texts;
	}

	public bool Shows(string text)
	{
		// This is a substring match, so "2000" also matches a label reading "12000".
		return Labels().Exists(l => l.Contains(text));
	}

	/// plays from the start to the main menu through the game's code: login, first zone, enter the game,
	/// on the host's data set (host/data: answers and files/) where the test wrote no file of the same name before;
	/// true once MainMenuScene is up
	/// from the start screen to the account login layer (the start button tapped)
	public UserLogin OpenLogin()
	{
		Start();
		InitGame init = Find<InitGame>();
		Assert.True(RunUntil(() => init.UI_StartGameBtn.gameObject.activeSelf), "start button");
		Tap(init.UI_StartGameBtn, "OnClick");
		Frames(1);
		return Find<UserLogin>();
	}

	/// logs in on the host's data set (files the test wrote first win) and waits for the zone's LoginGameResp
	public UIChooseServer OpenServerChoice(string account = "sunny01", string password = "secret01")
	{
		string host = Path.Combine(s_Root, "host", "data");
		// Subfolders are copied too, each file only where the test wrote none at the same relative
		// path.
		foreach (string file in Directory.GetFiles(host, "*", SearchOption.AllDirectories))
		{
			string mine = Path.Combine(DataDir, Path.GetRelativePath(host, file));
			Directory.CreateDirectory(Path.GetDirectoryName(mine));
			if (!File.Exists(mine)) File.Copy(file, mine);
		}
		UserLogin login = OpenLogin();
		Type(login.accountInput, account);
		Type(login.passwordInput, password);
		Tap(login, "OnLogin");
		// Both conditions must hold: the zone's login has been sent and no wait is shown.
		Assert.True(RunUntil(() => Sent<LoginGameReq>().Count > 0 && !Waiting.IsInWaiting()), "zone chosen, role shown");
		Frames(2);
		return Find<UIChooseServer>();
	}

	public bool EnterMainMenu(string account = "sunny01", string password = "secret01")
	{
		// a player with a role continues by the tap on the role's card (its new tour button is hidden)
		Tap(OpenServerChoice(account, password).UI_UserInfo, "OnClick");
		// The result is returned rather than asserted, and the two frames after it run either way.
		bool up = RunUntil(() => Find<MainMenu>() != null && Application.loadedLevelName == "MainMenuScene");
		Frames(2);
		return up;
	}

	public void Dispose()
	{
		// the connections' threads outlive the engine: end them, so that nothing of this run reaches the next
		TaltaNex.Network.JR_NetworkManager net = TaltaNex.Network.JR_NetworkManager.getInstance();
		System.Collections.IDictionary connections = (System.Collections.IDictionary)typeof(TaltaNex.Network.JR_NetworkManager)
			.GetField("m_ConnectionMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(net);
		// The keys are copied first so that the loop does not enumerate the map that removeServer
		// is given. Each key is cast to int to name its connection.
		foreach (object tag in new System.Collections.ArrayList(connections.Keys)) net.removeServer((int)tag);
		EngineLoop.Reset();
	}
}
