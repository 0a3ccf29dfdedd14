// Stand-in for the Unity engine (UnityEngine): a plain replacement, not the engine. It holds only the
// members that src/ calls, written from those callers, plus the hooks in Engine that a host uses to
// load a scene, run frames and read what the screen and speakers would give.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side: the scene's objects, the frame loop, scene loads and the output.</summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> output = new List<string>();
		public static Action<string> onOutput;
		public static Action<string> onLoad;
		public static string pendingLoad;
		public static bool quit;
		public static int frameMs = 20;
		internal static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		public static void Print(string line) { output.Add(line); onOutput?.Invoke(line); }

		/// <summary>Replaces the scene: every object not kept by DontDestroyOnLoad goes, then the host builds the new one.</summary>
		public static void Load(string scene)
		{
			foreach (var go in objects.ToList()) if (!go.keep) go.destroyed = true;
			objects.RemoveAll(go => go.destroyed);
			Application.loadedLevelName = scene;
			pendingLoad = null;
			onLoad?.Invoke(scene);
		}

		/// <summary>One frame: Start once before a component's first Update, Update of every active component, then coroutines.</summary>
		public static void Frame()
		{
			var behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in behaviours) if (b && started.Add(b)) Call(b, "Start");
			// Update runs on every behaviour of an active object whether or not its enabled field
			// is set, whereas Unity skips Start and Update for disabled behaviours.
			foreach (var b in behaviours) if (b && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (var b in behaviours) if (b) b.StepCoroutines();
			Time.time += frameMs / 1000f;
			Input.inputString = string.Empty;
			Input.up.Clear();
			if (pendingLoad != null) Load(pendingLoad);
		}

		public static void Call(Component c, string method, params object[] args)
		{
			var m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, args.Select(a => a.GetType()).ToArray(), null);
			// As in Unity, an exception in a script is logged and the frame goes on.
			try { m?.Invoke(c, args); }
			catch (TargetInvocationException e) { Print($"[exception] {c.GetType().Name}.{method}: {e.InnerException.GetType().Name}: {e.InnerException.Message}"); }
		}

		/// <summary>Clears all engine state, for a fresh start.</summary>
		public static void Reset()
		{
			objects.Clear(); output.Clear(); started.Clear(); pendingLoad = null; quit = false;
			Time.time = 0; Input.mousePosition = Vector3.zero; Input.inputString = string.Empty; Input.held.Clear(); Input.up.Clear();
		}
	}

	public class Object
	{
		string _name;
		internal bool destroyed;
		public virtual string name { get => _name; set => _name = value; }
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.isDestroyed;
		internal virtual bool isDestroyed => destroyed;
		/// <summary>
		/// Destroy acts at once and removes the whole object with its children even when given a
		/// component; Unity removes only that component, and not before the end of the frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			var go = o as GameObject ?? (o as Component)?.gameObject;
			if (go == null) return;
			foreach (var g in Engine.objects.Where(g => g == go || g.transform.IsChildOf(go.transform)).ToList()) { g.destroyed = true; Engine.objects.Remove(g); }
		}
		public static void DontDestroyOnLoad(Object o) => ((o as GameObject) ?? ((Component)o).gameObject).keep = true;
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;
		public int layer;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// No OnEnable or OnDisable is called here, as Unity would call them.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		/// <summary>An active object by name, or by the end of its hierarchy path, such as "GUY/eyelidL line".</summary>
		public static GameObject Find(string path) => Engine.objects.FirstOrDefault(go => go.activeInHierarchy && go.EndsWithPath(path));

		/// <summary>Whether the object's name, and its parents' names before it, end the path.</summary>
		public bool EndsWithPath(string path)
		{
			var parts = path.Split('/');
			var t = transform;
			int i = parts.Length - 1;
			while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
			return i < 0;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool isDestroyed => gameObject.destroyed;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class YieldInstruction { }
	public class WaitForFixedUpdate : YieldInstruction { }
	public class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		List<IEnumerator> routines = new List<IEnumerator>();

		/// <summary>Runs to the first yield now, then one step a frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add(routine);
			return new Coroutine();
		}

		internal void StepCoroutines()
		{
			// Each frame advances every coroutine by one step whatever it yielded; Unity waits
			// according to the yielded instruction, such as WaitForSeconds or WaitForFixedUpdate.
			foreach (var r in routines.ToList()) if (!r.MoveNext()) routines.Remove(r);
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public bool IsChildOf(Transform t) { for (var p = parent; p != null; p = p.parent) if (p == t) return true; return false; }

		Vector3 parentScale => parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
		public Vector3 lossyScale => Vector3.Scale(parentScale, localScale);

		public Vector3 position
		{
			// Positions here ignore rotation, which this Transform lacks; only parent offsets and
			// scales apply.
			get => parent == null ? localPosition : parent.position + Vector3.Scale(parentScale, localPosition);
			set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var d = p - position; var s = lossyScale;
			return new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 ClampMagnitude(Vector3 v, float max) => v.magnitude > max ? v * (max / v.magnitude) : v;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Quaternion { public float x, y, z, w; }

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public override string ToString() => FormattableString.Invariant($"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})");
	}

	public static class Mathf
	{
		public static float Floor(float f) => (float)Math.Floor(f);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Abs(float f) => Math.Abs(f);
		public static float Clamp01(float f) => f < 0 ? 0 : f > 1 ? 1 : f;
	}

	public static class Random
	{
		public static System.Random generator = new System.Random();
		/// <summary>min included, max excluded.</summary>
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public static class Time { public static float time; }

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct Bounds
	{
		public Vector3 size;
		public Vector3 extents => size * 0.5f;
	}

	public class Sprite : Object { public Bounds bounds = new Bounds { size = new Vector3(1, 1, 0) }; }

	public class Renderer : Component { public bool enabled = true; }
	public class SpriteRenderer : Renderer { public Sprite sprite = new Sprite(); }

	/// <summary>Plays a state by name (the state already playing goes on); the host may register, per state, a method
	/// that the animation's event calls on the object's components.</summary>
	public class Animator : Behaviour
	{
		public string state;
		public Dictionary<string, string> events = new Dictionary<string, string>();
		public void Play(string stateName)
		{
			if (state == stateName) return;
			state = stateName;
			if (events.TryGetValue(stateName, out var method))
				foreach (var c in gameObject.components.ToList()) Engine.Call(c, method);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying;
		public void Play()
		{
			isPlaying = true;
			Engine.Print(FormattableString.Invariant($"[sound] {clip.name} plays, volume {volume:0.##}{(loop ? ", looped" : "")}"));
		}
		public void Stop()
		{
			if (isPlaying) Engine.Print($"[sound] {clip.name} stops");
			isPlaying = false;
		}
	}

	/// <summary>Plain orthographic camera: one screen unit is one world unit.</summary>
	public class Camera : Behaviour
	{
		public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, p.y, transform.position.z), new Vector3(0, 0, 1));
	}

	public enum KeyCode
	{
		None, Escape, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9
	}

	/// <summary>Set by the host each frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static string inputString = string.Empty;
		public static HashSet<string> held = new HashSet<string>();
		public static HashSet<KeyCode> up = new HashSet<KeyCode>();
		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKeyUp(KeyCode key) => key != KeyCode.None && up.Contains(key);
	}

	public struct LayerMask { public int value; }

	public class Collider2D : Behaviour
	{
		public virtual bool OverlapPoint(Vector2 p) => false;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public float worldRadius => radius * Math.Abs(transform.lossyScale.x);
		public override bool OverlapPoint(Vector2 p) => (p - (Vector2)transform.position).magnitude <= worldRadius;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;
	}

	public static class Physics2D
	{
		/// <summary>Every active collider on a layer in the mask that the segment crosses, nearest first.</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			float len = direction.magnitude;
			var dir = len > 0 ? direction * (1 / len) : new Vector2(0, 0);
			var hits = new List<RaycastHit2D>();
			foreach (var go in Engine.objects)
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				// Only a CircleCollider2D can be hit here, and only the object's first Collider2D
				// is tested, whereas Unity raycasts against every 2D collider.
				if (!(go.GetComponent<Collider2D>() is CircleCollider2D c) || !c.enabled) continue;
				var toC = (Vector2)go.transform.position - origin;
				float along = Math.Clamp(Vector2.Dot(toC, dir), 0, distance);
				if ((toC - dir * along).magnitude <= c.worldRadius) hits.Add(new RaycastHit2D { collider = c, distance = along });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		/// <summary>The scene is replaced after the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLoad = name; Engine.Print($"[load] {name}"); }
		public static void OpenURL(string url) => Engine.Print($"[url] {url}");
		public static void Quit() { Engine.quit = true; Engine.Print("[quit]"); }
	}

	/// <summary>Keys kept in memory; Save writes them to a file that the next start reads back.</summary>
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.prefs";
		static Dictionary<string, string> prefs;
		static Dictionary<string, string> Prefs => prefs ??= Read();

		static Dictionary<string, string> Read()
		{
			var d = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (var line in File.ReadAllLines(path)) { int i = line.IndexOf('='); if (i > 0) d[Uri.UnescapeDataString(line[..i])] = Uri.UnescapeDataString(line[(i + 1)..]); }
			return d;
		}
		/// <summary>Forgets what is in memory, so the next read comes from the file.</summary>
		public static void Reload() => prefs = null;

		public static string GetString(string key) => Prefs.TryGetValue(key, out var v) ? v : string.Empty;
		public static void SetString(string key, string value) => Prefs[key] = value;
		public static int GetInt(string key) => Prefs.TryGetValue(key, out var v) && int.TryParse(v, out var n) ? n : 0;
		public static void SetInt(string key, int value) => Prefs[key] = value.ToString();
		/// <summary>
		/// Save writes a text file in the working folder here, while Unity stores prefs in a place
		/// that depends on the platform, such as the registry.
		/// </summary>
		public static void Save() => File.WriteAllLines(path, Prefs.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
	}
}

// The namespace must hold a type to exist; src/ only names the namespace.
namespace UnityEngine.Audio { public class AudioMixer : Object { } }

namespace UnityEngine.UI
{
	public struct ColorBlock { public Color normalColor, highlightedColor, pressedColor; }
	public class Button : Behaviour { public bool interactable = true; public ColorBlock colors; }
	public class Text : Behaviour { public string text = string.Empty; public Color color; }
}
