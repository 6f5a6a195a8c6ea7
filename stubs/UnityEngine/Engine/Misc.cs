// Stand-in for the Unity 4 engine API: attributes, enums, plain components and assets (no rendering, no sound, no physics).
using System;

namespace UnityEngine
{
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum CameraClearFlags { Skybox = 1, Depth = 3 }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
	public enum TextureFormat { ARGB4444 = 2 }
	public enum FullScreenMovieControlMode { Hidden = 3 }
	public enum KeyCode { Escape = 27, Home = 278 }

	// ---- components ----
	public class Camera : Behaviour
	{
		public float depth;
		public float fieldOfView = 60f;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		// no projection: screen and world points are taken as the same
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x, p.y, -1000f), Vector3.forward); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Animation : Behaviour
	{
		readonly System.Collections.Generic.Dictionary<string, AnimationState> states = new System.Collections.Generic.Dictionary<string, AnimationState>();
		public WrapMode wrapMode;
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		/// <summary>
		/// Nothing is played and true comes back for any name, where Unity returns false when the
		/// animation can't be played.
		/// </summary>
		public bool Play(string animation) { return true; }
		public void Stop() { }
	}
	public class AnimationState
	{
		/// <summary>
		/// Every state reports a length of 1 second whatever its name, where Unity gives the length
		/// of the state's clip.
		/// </summary>
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true after Play until Stop is called, since no time passes for the clip
		/// in this stub; Unity clears it when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
	}

	// ---- assets ----
	public class AudioClip : Object { }
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, where Unity returns null for a shader it can't find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Texture : Object { }
	public class Texture2D : Texture
	{
		internal Texture2D() { }
		public Texture2D(int width, int height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
		/// <summary>
		/// The bytes are not decoded: any non-empty array counts as loaded, where Unity returns
		/// false for data it can't read as an image.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public byte[] EncodeToPNG() { return new byte[0]; }
	}
	public class TextAsset : Object
	{
		internal byte[] data = new byte[0];
		public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } }
	}
	public class AssetBundle : Object
	{
		public Object mainAsset = new GameObject("AssetBundle") { isPrefab = true, blank = true };
		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return new AssetBundleCreateRequest { isDone = true }; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle = new AssetBundle();
	}

	// ---- curves ----
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		// straight lines between the keys
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					return b.time == a.time ? b.value : a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
				}
			return keys[keys.Length - 1].value;
		}
	}

	// ---- physics: no shapes; a ray hits only the object the pointer is on ----
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}
	public struct RaycastHit
	{
		public Collider collider;
	}
	public struct Plane
	{
		public Vector3 normal;
		public float distance;
		public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
		public bool Raycast(Ray ray, out float enter)
		{
			float d = Vector3.Dot(ray.direction, normal);
			enter = 0f;
			if (Math.Abs(d) < 1e-6f) return false;
			enter = -(Vector3.Dot(ray.origin, normal) + distance) / d;
			return enter > 0;
		}
	}
	public static class Physics
	{
		// the object under the pointer (Input.mousePosition is its point): the host's touch sets both
		public static GameObject pointed;

		// a ray through the pointer's point hits the pointed object's collider, if it is live and has one on
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			if (pointed == null || !pointed.activeInHierarchy) return false;
			Vector3 at = pointed.transform.position;
			hit.collider = (Collider)pointed.components.Find(c => c is Collider box && box.enabled && !box.destroyed);
			return hit.collider != null && Math.Abs(ray.origin.x - at.x) < 1e-3f && Math.Abs(ray.origin.y - at.y) < 1e-3f;
		}
	}
	public struct LayerMask
	{
		public static int NameToLayer(string name) { return name == "UI" ? 8 : name == "Default" ? 0 : -1; }
	}

	// ---- device ----
	public static class Handheld
	{
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode) { }
	}
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { throw new NotSupportedException("no Android Java runtime"); }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
