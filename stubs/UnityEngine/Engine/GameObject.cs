// Stand-in for the Unity 4 engine API: GameObject (components, active state, messages, blank placeholders).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool keepOnLoad;
		// a prefab template: its components don't run until it is instantiated
		internal bool isPrefab;
		// a blank placeholder (art, editor wiring): GetComponent and Find give what is asked for
		internal bool blank;
		// scripts the editor did not put on this placeholder (a map line "Class.Script ~") or that the game destroyed on it
		internal readonly List<Type> lacks = new List<Type>();
		Transform trans;

		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			Attach(trans);
			EngineLoop.Register(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get { return selfActive && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			bool wasActive = activeInHierarchy;
			selfActive = value;
			if (wasActive != activeInHierarchy) EngineLoop.ActiveChanged(this, !wasActive);
		}

		internal bool Live { get { return !destroyed && activeInHierarchy && !trans.root.gameObject.isPrefab; } }

		// ---- components ----
		void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public Component AddComponent(Type type) { return AddComponent(type, false); }

		// wired: the component stands for one the editor made, so its fields get filled (see EngineLoop.FillFields)
		internal Component AddComponent(Type type, bool wired)
		{
			if (type == typeof(Transform)) return trans;
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type0 is Type r && !r.IsAbstract && GetComponent(r) == null) AddComponent(r);
			if (wired && c is MonoBehaviour mb) EngineLoop.FillFields(mb, 3);
			EngineLoop.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(EngineLoop.FindType(className)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			if (blank && !Lacks(type) && !type.IsAbstract && !type.IsInterface && typeof(Component).IsAssignableFrom(type))
				return AddComponent(type, true);
			return null;
		}
		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }
		// none of that type is on the object though a placeholder would give one: the editor put none, or the game destroyed it
		internal bool Lacks(Type type) { return lacks.Exists(l => type.IsAssignableFrom(l)); }

		public Component[] GetComponents(Type type)
		{
			return components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}
		public T[] GetComponents<T>() where T : Component { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c); }

		// one already in the hierarchy first; else the first blank placeholder down the tree takes one
		public Component GetComponentInChildren(Type type)
		{
			Component[] found = GetComponentsInChildren(type, false);
			return found.Length > 0 ? found[0] : BlankInChildren(type);
		}
		Component BlankInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			foreach (Transform child in trans)
			{
				Component c = child.gameObject.BlankInChildren(type);
				if (c != null) return c;
			}
			return blank ? GetComponent(type) : null;
		}
		public T GetComponentInChildren<T>() where T : Component { return GetComponentInChildren(typeof(T)) as T; }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found);
			return found.ToArray();
		}
		void Collect(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents(type));
			foreach (Transform child in trans) child.gameObject.Collect(type, includeInactive, found);
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), false), c => (T)c);
		}

		// ---- messages ----
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool hit = false;
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) hit |= mb.Call(methodName, value, value != null);
			if (!hit && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored here: every object up the parent chain gets the
			// message with DontRequireReceiver, so nothing is logged when no component receives
			// it, unlike Unity, which logs an error under RequireReceiver.
			for (Transform t = trans; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			// Each object in the tree is sent the message with DontRequireReceiver, so options
			// never takes effect and a hierarchy with no receiver logs nothing, unlike Unity,
			// which logs an error under RequireReceiver.
			SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in trans) child.gameObject.BroadcastMessage(methodName, value, options);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/")) return FindPath(name, true);
			foreach (GameObject go in EngineLoop.AllObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		// the object at "Root/child/..." under a root of the scene; active: only an active one (Find), else any (the scene map's wiring)
		internal static GameObject FindPath(string name, bool active)
		{
			string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in EngineLoop.AllObjects())
				if (go.trans.parent == null && go.name == parts[0] && (go.activeInHierarchy || !active))
				{
					Transform t = parts.Length > 1 ? go.trans.Find(parts[1]) : go.trans;
					if (t != null && (t.gameObject.activeInHierarchy || !active)) return t.gameObject;
				}
			return null;
		}

		// ---- cloning (Instantiate) ----
		internal GameObject Clone(Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(null, map);
			// fields that point inside the cloned hierarchy point to the copies
			foreach (Object o in map.Values)
				if (o is MonoBehaviour mb)
					for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(mb) is Object v && map.TryGetValue(v, out Object nv))
								f.SetValue(mb, nv);
							else if (f.GetValue(mb) is System.Collections.IList list && typeof(Object).IsAssignableFrom(f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : typeof(object)))
							{
								// a list of references is the copy's own, its items inside the hierarchy the copies
								System.Collections.IList own = list is Array a ? (System.Collections.IList)a.Clone() : (System.Collections.IList)Activator.CreateInstance(list.GetType(), list);
								for (int i = 0; i < own.Count; i++) if (own[i] is Object item && map.TryGetValue(item, out Object ni)) own[i] = ni;
								f.SetValue(mb, own);
							}
			copy.selfActive = selfActive;
			if (parent != null) copy.trans.parent = parent;
			EngineLoop.StartHierarchy(copy);
			return copy;
		}

		GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			map[this] = copy;
			map[trans] = copy.trans;
			copy.selfActive = parent != null && selfActive;
			copy.blank = blank;
			copy.lacks.AddRange(lacks);
			copy.layer = layer;
			copy.trans.CopyFrom(trans);
			copy.trans.SetParentRaw(parent);
			foreach (Component c in components.ToArray())
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = c.Copy();
				copy.Attach(cc);
				map[c] = cc;
				EngineLoop.Added(cc);
			}
			foreach (Transform child in trans.children.ToArray()) child.gameObject.CloneTree(copy.trans, map);
			return copy;
		}
	}
}
