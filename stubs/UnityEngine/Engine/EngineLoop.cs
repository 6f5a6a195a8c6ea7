// Stand-in for the Unity 4 engine API: the player loop (frames, life cycle, coroutines, Invoke, destroy, scene load).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, double at, float repeat)> invokes = new List<(MonoBehaviour, string, double, float)>();
		static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static string pendingLevel;
		// while a scene's roots are made: the wirings that name an object under another root, made once all are there
		static List<Action> sceneLinks;
		static AsyncOperation pendingOp;
		static bool inFrame;

		// ---- frames ----
		public static void RunFrames(int n) { for (int i = 0; i < n; i++) RunFrame(); }

		public static void RunFrame()
		{
			inFrame = true;
			Time.Advance();
			MonoBehaviour[] list = StartNew();
			foreach (string step in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour mb in list)
					if (Runs(mb) && mb.started) mb.Call(step, null, false);
			RunRoutines();
			RunInvokes();
			foreach (MonoBehaviour mb in list)
				if (Runs(mb) && mb.started) mb.Call("LateUpdate", null, false);
			foreach (var d in destroys.ToArray())
				if (Due(d.at)) { destroys.Remove(d); DestroyNow(d.obj); }
			// a scene loaded at the frame's end starts before the next input, as in the game; so does one that its Start
			// asks for (the loading screen's), loaded in turn
			while (pendingLevel != null) { LoadPending(); StartNew(); }
			inFrame = false;
		}

		// Start for each live behaviour not yet started; returns the behaviours as they were before
		static MonoBehaviour[] StartNew()
		{
			MonoBehaviour[] list = behaviours.ToArray();
			foreach (MonoBehaviour mb in list)
				if (Runs(mb) && !mb.started) { mb.started = true; mb.Call("Start", null, false); }
			return list;
		}

		// time sums float steps, so allow for rounding
		static bool Due(double at) { return at <= Time.timeAsDouble + 1e-5; }

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.isEnabled && mb.awoken && mb.go.Live; }

		// Drops every object (no callbacks; old references == null), clears Debug.Errors and resets time;
		// the scene map, Resources search dirs and PlayerPrefs stay.
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			Debug.Errors.Clear();
			objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear();
			pendingLevel = null; pendingOp = null; inFrame = false;
			Time.ResetClock();
			Random.seed = 1;
			Resources.ClearCache();
			Input.Reset();
			Application.loadedLevelName = "";
			Application.quitRequested = false;
		}

		// ---- objects ----
		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> AllObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.transform.root.gameObject.isPrefab) yield return go;
		}

		internal static GameObject NewBlank(string name, Transform parent)
		{
			GameObject go = new GameObject(name) { blank = true };
			go.transform.SetParentRaw(parent);
			return go;
		}

		static bool allLoaded;

		internal static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type found)) return found;
			if (!allLoaded)
			{
				// the game's assembly may not be loaded yet: load the program's own assemblies once
				allLoaded = true;
				foreach (string dll in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
					try { Assembly.Load(AssemblyName.GetAssemblyName(dll)); } catch (Exception) { }
			}
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t == null)
					try { t = Array.Find(a.GetTypes(), x => x.Name == name && typeof(Component).IsAssignableFrom(x)); }
					catch (ReflectionTypeLoadException) { }
				if (t != null) return types[name] = t;
			}
			return null;
		}

		// A component was added: fill its wired fields, then Awake/OnEnable if its object is live.
		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			behaviours.Add(mb);
			if (mb.go.Live) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; mb.Call("Awake", null, false); }
			if (mb.isEnabled && !mb.destroyed && mb.go.Live) mb.Call("OnEnable", null, false);
		}

		// The object became active or inactive in the hierarchy.
		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.destroyed || go.transform.root.gameObject.isPrefab) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (nowActive) Wake(mb);
				else
				{
					if (mb.awoken && mb.isEnabled) mb.Call("OnDisable", null, false);
					StopRoutines(mb, null);
				}
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.selfActive) ActiveChanged(child.gameObject, nowActive);
		}

		internal static void StartHierarchy(GameObject go) { if (go.activeInHierarchy) ActiveChanged(go, true); }

		// What the editor wired: public or [SerializeField] fields of engine object types that are null get the
		// map's script of that type on the root object, else a blank placeholder. Project scripts in placeholders
		// get their fields filled too while levels > 1 (plug-in components never do).
		internal static void FillFields(MonoBehaviour mb, int levels)
		{
			if (levels <= 0 || mb.GetType().Assembly == typeof(EngineLoop).Assembly) return;
			for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// a [HideInInspector] field is not set in the editor, even when serialized: its script's opener sets it
					bool wired = !f.IsDefined(typeof(HideInInspector), true) && (f.IsDefined(typeof(SerializeField), true)
						|| (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)));
					// a map line "Class.field ~": the editor left that field empty; "Class.field ^Other" or a single "=name": Wire sets it
					if (!wired || f.GetValue(mb) != null || SceneMap.Entries.TryGetValue(t.Name + "." + f.Name, out string[] none) && (none[0] == "~" || none[0].StartsWith("^") || none[0].StartsWith("=") && !typeof(IList).IsAssignableFrom(f.FieldType))) continue;
					Type ft = f.FieldType;
					object value = null;
					if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
					else if (ft == typeof(GameObject)) value = NewBlank(f.Name, mb.transform);
					else if (ft == typeof(Transform)) value = NewBlank(f.Name, mb.transform).transform;
					else if (ft.IsAbstract) continue;
					else if (typeof(Component).IsAssignableFrom(ft))
					{
						value = mb.transform.root.gameObject.components.Find(c => ft.IsInstanceOfType(c));
						if (value == null)
						{
							value = NewBlank(f.Name, mb.transform).AddComponent(ft);
							if (value is MonoBehaviour inner) FillFields(inner, levels - 1);
						}
					}
					else if (typeof(Object).IsAssignableFrom(ft))
						try { value = Activator.CreateInstance(ft, true); } catch (MissingMethodException) { }
					if (value != null) f.SetValue(mb, value);
				}
			// map lines "Class.field N": the array or list field holds N wired elements (children field0..);
			// "Class.field.sub =other": that field takes the elements of the script's field other
			foreach (KeyValuePair<string, string[]> e in SceneMap.Entries)
				if (e.Key.StartsWith(mb.GetType().Name + ".") && e.Value.Length > 0) Wire(mb, e.Key.Split('.')[1..], e.Value[0], levels, e.Value[1..]);
		}

		// one step of a map path: the field of that name; where there is none, that script on the object reached so far
		// ("Class[n]": its n-th script of that class, 1 the first, which a placeholder takes); else its child of that name
		static object Follow(object at, string step)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			if (at?.GetType().GetField(step, all) is FieldInfo f) return f.GetValue(at);
			GameObject go = at as GameObject ?? (at as Component)?.gameObject;
			string[] nth = step.TrimEnd(']').Split('[');
			if (go == null || !(FindType(nth[0]) is Type st)) return go?.transform.Find(step)?.gameObject;
			Component first = go.GetComponent(st);
			int n = nth.Length > 1 ? int.Parse(nth[1]) : 1;
			while (first != null && go.blank && go.GetComponents(st).Length < n) go.AddComponent(st, true);
			Component[] got = go.GetComponents(st);
			return n == 1 ? first : got.Length >= n ? got[n - 1] : null;
		}

		static void Wire(MonoBehaviour mb, string[] path, string value, int levels, string[] more = null, object from = null)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			// a step "{1-5}_{1-5}": the path for each number m to n of a "{m-n}" in it (an emotion grid's cells 1_1 .. 5_5)
			int at = Array.FindIndex(path, s => s.Contains('{'));
			if (at >= 0)
			{
				string step = path[at];
				int open = step.IndexOf('{'), close = step.IndexOf('}', open);
				string[] range = step.Substring(open + 1, close - open - 1).Split('-');
				for (int n = int.Parse(range[0]); n <= int.Parse(range[1]); n++)
				{
					string[] one = (string[])path.Clone();
					one[at] = step[..open] + n + step[(close + 1)..];
					Wire(mb, one, value, levels, more, from);
				}
				return;
			}
			object owner = from ?? mb;
			for (int i = 0; i < path.Length - 1 && owner != null; i++)
			{
				owner = Follow(owner, path[i]);
				// a wired list on the way: the rest of the path for each of its elements
				if (owner is IList each) { foreach (object o in each) Wire(mb, path[(i + 1)..], value, levels, more, o); return; }
			}
			FieldInfo f = owner?.GetType().GetField(path[^1], all);
			// "Class.Script ~": the editor put no Script on the object, so GetComponent on the placeholder gives none
			if (f == null && value == "~" && FindType(path[^1]) is Type none && (owner as GameObject ?? (owner as Component)?.gameObject) is GameObject on) { on.lacks.Add(none); return; }
			if (f == null) { Debug.LogWarning("scene map: no field " + string.Join(".", path)); return; }
			// "=Root/child": an object under another root of the scene, taken once the scene's roots are all made
			if (value.StartsWith("=") && value.Contains('/') && sceneLinks != null) { sceneLinks.Add(() => Wire(mb, path, value, levels, more, from)); return; }
			if (!f.FieldType.IsArray && !typeof(IList).IsAssignableFrom(f.FieldType))
			{
				// "Class.field ^Other": the nearest object upward with an Other script (or that script);
				// "Class.field +A+B": the field's object carries the scripts A and B; else a plain value
				object v = f.GetValue(owner);
				if (value == "~") return;
				if (value.StartsWith("+"))
					foreach (string cls in value.Split('+', StringSplitOptions.RemoveEmptyEntries))
						(v as GameObject ?? ((Component)v).gameObject).AddComponent(FindType(cls), true);
				else if (value.StartsWith("^"))
				{
					Type want = FindType(value.Substring(1));
					Transform t = mb.transform;
					while (t != null && t.gameObject.GetComponents(want).Length == 0) t = t.parent;
					// a component field of another type: that object's component of the field's type (a placeholder takes one)
					if (t != null) f.SetValue(owner, f.FieldType == typeof(GameObject) ? t.gameObject
						: f.FieldType.IsAssignableFrom(want) ? t.gameObject.GetComponents(want)[0] : t.gameObject.GetComponent(f.FieldType));
				}
				// "Class.field =name": the object of the script's field name, or its child of that name (a component
				// field: that object's component of its type, which a placeholder takes)
				else if (value.StartsWith("="))
				{
					if (Named(mb, value.Substring(1)) is object got)
						f.SetValue(owner, f.FieldType == typeof(GameObject) ? Of(got).gameObject : f.FieldType.IsInstanceOfType(got) ? got : Of(got).gameObject.GetComponent(f.FieldType));
				}
				// "Class.field #N": an element of a wired list (named field0..) holds its index plus N
				else if (value.StartsWith("#"))
				{
					string digits = mb.name.Substring(mb.name.TrimEnd("0123456789".ToCharArray()).Length);
					if (digits != "") f.SetValue(owner, Convert.ChangeType(int.Parse(digits) + int.Parse(value.Substring(1)), f.FieldType));
				}
				// "Class.field <group": the field's object, wired under the script's object, sits under the object of the
				// script's field group (or group.sub, a field of that field's script) instead (a script with no such field:
				// under its blank child of that name)
				else if (value.StartsWith("<"))
				{
					Transform own = ((Component)owner).transform, child = Of(v);
					Transform group = Group(owner, value.Substring(1));
					if (child != null && child.parent == own && group != child) child.SetParentRaw(group);
				}
				// "Class.field x,y": the field's object has that point in the editor's layout
				else if (value.Contains(',') && Of(v) is Transform point) point.localPosition = Point(value);
				else f.SetValue(owner, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value) : Convert.ChangeType(value, f.FieldType));
				return;
			}
			Type ft = f.FieldType, et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
			List<object> items = new List<object>();
			// "N+A+B", "=a,b+A": each element carries the scripts A and B
			string[] carried = value.Split('+');
			value = carried[0];
			if (value.StartsWith("="))
			{
				// "=a,b": the elements of the script's list fields, or its single fields, or its children of that name, in order
				foreach (string name in value.Substring(1).Split(','))
				{
					if (!(Named(mb, name) is object got)) continue;
					foreach (object o in got as IList ?? new[] { got })
						items.Add(et == typeof(GameObject) ? (o as GameObject ?? ((Component)o).gameObject) : o is GameObject g ? g.GetComponent(et) : o);
				}
			}
			else
				for (int i = 0; i < int.Parse(value); i++)
				{
					GameObject child = NewBlank(path[^1] + i, ((Component)owner).transform);
					items.Add(et == typeof(GameObject) ? child : child.AddComponent(et));
					if (items[i] is MonoBehaviour inner) FillFields(inner, levels);
				}
			// a word "<group" after it: each element sits under the object of the script's field group;
			// words "x,y": the elements' points in the editor's layout, in order
			int placed = 0;
			foreach (string word in more ?? new string[0])
			{
				if (word.StartsWith("<"))
				{
					Transform group = Group(mb, word.Substring(1));
					foreach (object o in items) Of(o).SetParentRaw(group);
					continue;
				}
				if (placed < items.Count) Of(items[placed++]).localPosition = Point(word);
			}
			foreach (string cls in carried[1..])
			{
				Type t = FindType(cls);
				foreach (object o in items)
					if (Of(o).gameObject.GetComponents(t).Length == 0) Of(o).gameObject.AddComponent(t, true);
			}
			IList list = ft.IsArray ? Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(ft);
			for (int i = 0; i < items.Count; i++)
				if (ft.IsArray) list[i] = items[i]; else list.Add(items[i]);
			f.SetValue(owner, list);
		}

		// "=name": the script's field of that name, or its child of that name, or an object "Root/child" under another root
		static object Named(MonoBehaviour mb, string name)
		{
			object got = mb.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(mb)
				?? (name.Contains('/') && GameObject.FindPath(name, false) is GameObject other ? other : mb.transform.Find(name)?.gameObject);
			if (got == null) Debug.LogWarning("scene map: no object " + name);
			return got;
		}

		// "<group": the object of the script's field group, or group.sub (a field of that field's script); a script
		// with no such field: its blank child of that name
		static Transform Group(object owner, string name)
		{
			Transform own = ((Component)owner).transform;
			object g = owner;
			foreach (string step in name.Split('.')) g = Follow(g, step);
			return Of(g) ?? own.children.Find(c => c.name == name) ?? NewBlank(name, own).transform;
		}

		// a point "x,y" of the editor's layout
		static Vector3 Point(string word)
		{
			float[] xy = Array.ConvertAll(word.Split(','), x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture));
			return new Vector3(xy[0], xy[1], 0);
		}

		// the transform of an object or of a component's object
		static Transform Of(object o) { return (o as GameObject)?.transform ?? (o as Component)?.transform; }

		// Makes the root object(s) a map entry names; a prefab stays a template that does not run.
		internal static GameObject CreateFromMap(string name, string[] classNames, bool prefab)
		{
			GameObject go = new GameObject(name.Substring(name.LastIndexOf('/') + 1)) { blank = true, isPrefab = prefab };
			go.selfActive = false;
			foreach (string cls in classNames)
			{
				if (cls.StartsWith("-")) continue;
				Type t = FindType(cls);
				if (t == null) Debug.LogWarning("scene map: no script class " + cls);
				else go.AddComponent(t);
			}
			// "Name>child A B": a child object of that root that carries the scripts A and B ("Name>group/child": under
			// the root's wired object group); a word "field=value" after them: what the editor set in that field of the
			// child's scripts (as in Wire)
			List<Component> wired = new List<Component>(go.components);
			List<(GameObject child, string set)> values = new List<(GameObject, string)>();
			List<(GameObject child, string group)> under = new List<(GameObject, string)>();
			foreach (KeyValuePair<string, string[]> e in SceneMap.Entries)
				if (e.Key.StartsWith(name + ">"))
				{
					string path = e.Key.Substring(name.Length + 1);
					int slash = path.LastIndexOf('/');
					GameObject child = NewBlank(path.Substring(slash + 1), go.transform);
					if (slash > 0) under.Add((child, path.Substring(0, slash)));
					foreach (string cls in e.Value)
						// "~": the child is no placeholder: GetComponent gives only the scripts named
						if (cls == "~") child.blank = false;
						else if (cls.Contains('=')) values.Add((child, cls));
						else wired.Add(child.AddComponent(FindType(cls)));
				}
			foreach (Component c in wired)
				if (c is MonoBehaviour mb) FillFields(mb, 4);
			foreach ((GameObject child, string group) in under) child.transform.SetParentRaw(go.transform.Find(group));
			foreach ((GameObject child, string set) in values)
			{
				string[] fieldValue = set.Split('=', 2);
				foreach (Component c in child.components.ToArray())
					if (c is MonoBehaviour mb && c.GetType().GetField(fieldValue[0]) != null) Wire(mb, new[] { fieldValue[0] }, fieldValue[1], 4);
			}
			// "-name": a wired child that the scene or prefab keeps inactive
			foreach (string cls in classNames)
				if (cls.StartsWith("-") && go.transform.Find(cls.Substring(1)) is Transform off) off.gameObject.selfActive = false;
			if (prefab) go.selfActive = true;
			return go;
		}

		// ---- scenes ----
		internal static AsyncOperation LoadLevel(string name)
		{
			pendingLevel = name;
			pendingOp = new AsyncOperation();
			AsyncOperation op = pendingOp;
			if (!inFrame) LoadPending();
			return op;
		}

		static void LoadPending()
		{
			string name = pendingLevel;
			AsyncOperation op = pendingOp;
			pendingLevel = null;
			LoadScene(name);
			op.isDone = true;
		}

		// Loads a scene at once: destroys what is not kept on load, then makes the scene's root objects.
		public static void LoadScene(string name)
		{
			foreach (GameObject go in AllObjects())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			Application.loadedLevelName = name;
			List<GameObject> roots = new List<GameObject>();
			SceneMap.EnsureLoaded();
			sceneLinks = new List<Action>();
			foreach (KeyValuePair<string, string[]> e in SceneMap.Entries)
				if (e.Key.Equals(name, StringComparison.OrdinalIgnoreCase) || e.Key.StartsWith(name + "/", StringComparison.OrdinalIgnoreCase) && !e.Key.Contains('>'))
					roots.Add(CreateFromMap(e.Key, e.Value, false));
			List<Action> links = sceneLinks;
			sceneLinks = null;
			foreach (Action link in links) link();
			if (roots.Count == 0) Debug.LogWarning("scene map: no scene " + name);
			foreach (GameObject go in roots) go.SetActive(true);
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object obj, double at) { destroys.Add((obj, at)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				bool live = go.Live;
				foreach (Component c in go.components.ToArray()) DestroyComponent(c, live);
				go.transform.SetParentRaw(null);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform) DestroyNow(c.gameObject);
				// a placeholder gives none of it again (GetComponent gives null after a Destroy, as in Unity)
				else { DestroyComponent(c, c.go.Live); c.go.components.Remove(c); c.go.lacks.Add(c.GetType()); }
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool live)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				if (live && mb.awoken && mb.isEnabled) mb.Call("OnDisable", null, false);
				if (mb.awoken) mb.Call("OnDestroy", null, false);
				behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		// ---- coroutines ----
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			routines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopRoutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in routines)
				if (c.owner == (object)owner && (name == null || c.name == name)) c.done = true;
		}

		static void Step(Coroutine c)
		{
			c.lastFrame = Time.frameCount;
			c.waitFor = null;
			c.resumeAt = 0;
			try
			{
				if (!c.routine.MoveNext()) { Finish(c); return; }
			}
			catch (Exception ex) { Debug.LogException(ex); Finish(c); return; }
			object y = c.routine.Current;
			if (y is WaitForSeconds w) c.resumeAt = Time.timeAsDouble + w.seconds;
			else if (y is IEnumerator nested)
			{
				Coroutine inner = StartRoutine(c.owner, nested, null);
				if (inner.done) Step(c); else c.waitFor = inner;
			}
			else if (y is Coroutine || y is WWW || y is AsyncOperation) c.waitFor = y;
		}

		// a coroutine waiting for this one goes on in the same frame
		static void Finish(Coroutine c)
		{
			c.done = true;
			foreach (Coroutine w in routines.ToArray())
				if (w.waitFor == c && !w.done) Step(w);
		}

		static bool Ready(Coroutine c)
		{
			if (c.lastFrame == Time.frameCount) return false;
			if (c.waitFor is Coroutine other) return other.done;
			if (c.waitFor is WWW www) return www.isDone;
			if (c.waitFor is AsyncOperation op) return op.isDone;
			return Due(c.resumeAt);
		}

		static void RunRoutines()
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) c.done = true;
				if (!c.done && Ready(c)) Step(c);
			}
			routines.RemoveAll(c => c.done);
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add((owner, method, Time.timeAsDouble + time, repeat));
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Exists(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (!Due(i.at)) continue;
				invokes.Remove(i);
				if (i.repeat > 0) invokes.Add((i.owner, i.method, i.at + i.repeat, i.repeat));
				i.owner.Call(i.method, null, false);
			}
		}
	}
}
