// A stand-in for the Unity engine: its frame loop, scene loading, coroutines, contacts and rays,
// input, saved settings and the static services the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What the Unity player does around the scripts: it keeps the scene's objects, builds a scene by
	/// its name, and runs frames of 0.02 s, calling the scripts' messages by name.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static string Scene { get; private set; }
		public static TextWriter Out = Console.Out;
		public static bool Quit;
		internal static double time;
		internal static string pending;
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<(Component, Collider)> touching = new HashSet<(Component, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double wake;
		}

		/// <summary>A fresh start of the player: no scene, no input, the saved settings read again.</summary>
		public static void Reset(TextWriter output)
		{
			Out = output;
			Quit = false;
			time = 0;
			pending = Scene = null;
			Objects.Clear();
			routines.Clear();
			touching.Clear();
			loading.Clear();
			Input.acceleration = Vector3.zero;
			Input.touches = new Touch[0];
			RenderSettings.ambientLight = RenderSettings.fogColor = default;
			RenderSettings.skybox = null;
			QualitySettings.SetQualityLevel(0, true);
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			PlayerPrefs.Load();
		}

		public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.values.OrderBy(p => p.Key, StringComparer.Ordinal);

		public static void Frame()
		{
			time += Time.deltaTime;
			// Only Start, FixedUpdate, Update, LateUpdate and contact messages are sent in this
			// stub; Awake and OnEnable never are, while Unity sends them when a script loads or is
			// enabled.
			foreach (MonoBehaviour b in Live().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Live())
				Call(b, "FixedUpdate");
			Contacts();
			foreach (MonoBehaviour b in Live())
				Call(b, "Update");
			// Coroutines here keep stepping after their owner's object is deactivated; Unity stops
			// a script's coroutines when its GameObject is deactivated.
			foreach (Routine r in routines.ToArray())
				if (r.wake <= time + 1e-6)
					Step(r);
			foreach (MonoBehaviour b in Live())
				Call(b, "LateUpdate");
			foreach (AsyncOperation op in loading.ToArray())
				if (op.Advance())
					pending = op.scene;
			if (pending != null)
				Load();
		}

		static MonoBehaviour[] Live() => Objects.Where(o => o.activeInHierarchy)
			.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();

		static void Load()
		{
			string name = pending;
			pending = null;
			if (!Scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded");
				return;
			}
			Objects.Clear();
			routines.Clear();
			touching.Clear();
			loading.Clear();
			Scene = name;
			build();
			Out.WriteLine("scene: " + name);
		}

		/// <summary>Calls a script's method by name, public or not; one that returns IEnumerator runs as a coroutine.</summary>
		public static bool Call(MonoBehaviour b, string name, object value = null)
		{
			if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
				methods[(b.GetType(), name)] = m = b.GetType()
					.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(x => x.Name == name);
			if (m == null)
				return false;
			try
			{
				if (m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator routine)
					StartCoroutine(b, routine);
			}
			catch (Exception e)
			{
				Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
			}
			return true;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Step(new Routine { owner = owner, body = body });

		static void Step(Routine r)
		{
			routines.Remove(r);
			try
			{
				if (!r.body.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return;
			}
			// A null or any other value waits for the next frame.
			r.wake = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0.001);
			routines.Add(r);
		}

		/// <summary>
		/// A body's position entering a solid box sends it OnCollisionEnter; a box of the body or of its
		/// children coming to overlap a trigger box sends the trigger's object OnTriggerEnter. Once an entry.
		/// </summary>
		static void Contacts()
		{
			BoxCollider[] boxes = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).ToArray();
			foreach (GameObject body in Objects.Where(o => o.activeInHierarchy && o.GetComponent<Rigidbody>() != null).ToArray())
				foreach (BoxCollider box in boxes.Where(x => !x.transform.IsChildOf(body.transform)))
				{
					// Here only the body gets OnCollisionEnter, with an empty Collision, and only
					// the trigger's object gets OnTriggerEnter; Unity sends each message to both
					// objects and fills in the contact data.
					if (!box.isTrigger)
						Touch(body.transform, box, box.Contains(body.transform.position), body, "OnCollisionEnter", new Collision());
					else
						foreach (BoxCollider own in boxes.Where(x => x.transform.IsChildOf(body.transform)))
							Touch(own, box, Overlap(own, box), box.gameObject, "OnTriggerEnter", own);
				}
		}

		static void Touch(Component part, Collider box, bool inside, GameObject receiver, string message, object argument)
		{
			if (!inside)
				touching.Remove((part, box));
			else if (touching.Add((part, box)))
				foreach (MonoBehaviour b in receiver.components.OfType<MonoBehaviour>().ToArray())
					Call(b, message, argument);
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			(Vector3 amin, Vector3 amax) = a.Bounds();
			(Vector3 bmin, Vector3 bmax) = b.Bounds();
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
		}

		/// <summary>The nearest box of an active object that the ray enters within the distance; a box holding the origin is not hit.</summary>
		internal static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, out float distance)
		{
			distance = float.MaxValue;
			Vector3 d = direction.normalized;
			foreach (BoxCollider box in Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()))
			{
				if (box.Contains(origin))
					continue;
				Vector3 o = box.ToLocal(origin), l = Quaternion.Inverse(box.transform.rotation) * d;
				float[] p = { o.x, o.y, o.z }, v = { l.x, l.y, l.z }, h = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(v[i]) < 1e-7f)
					{
						if (Math.Abs(p[i]) > h[i])
							near = float.MaxValue;
						continue;
					}
					float t1 = (-h[i] - p[i]) / v[i], t2 = (h[i] - p[i]) / v[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < distance)
					distance = near;
			}
			return distance <= maxDistance;
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Engine.pending = name;

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { scene = name };
			Engine.loading.Add(op);
			return op;
		}

		/// <summary>There is no browser: the address is printed.</summary>
		public static void OpenURL(string url) => Engine.Out.WriteLine("url: " + url);

		public static void Quit()
		{
			Engine.Out.WriteLine("quit");
			Engine.Quit = true;
		}
	}

	/// <summary>A scene loading in the background: a tenth a frame, held at 0.9 until activation is allowed.</summary>
	public class AsyncOperation
	{
		internal string scene;
		int steps;
		public bool allowSceneActivation = true;
		public float progress => steps / 10f;

		internal bool Advance()
		{
			steps = Math.Min(9, steps + 1);
			if (!allowSceneActivation || steps < 9)
				return false;
			steps = 10;
			Engine.loading.Remove(this);
			return true;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 in this stub; in Unity it is the measured time of the last frame.
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Engine.Raycast(origin, direction, maxDistance, out _);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			bool hit = Engine.Raycast(origin, direction, maxDistance, out float distance);
			hitInfo = new RaycastHit { distance = hit ? distance : 0 };
			return hit;
		}
	}

	/// <summary>Saved settings, written to the file named by PLAYERPREFS (playerprefs.txt in the current folder when unset).</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

		internal static void Load()
		{
			values.Clear();
			if (File.Exists(Path))
				foreach (string[] f in File.ReadAllLines(Path).Select(l => l.Split('\t', 3)))
					values[f[1]] = f[0] == "i" ? int.Parse(f[2], CultureInfo.InvariantCulture)
						: f[0] == "f" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			// Every Set rewrites the whole file at once; Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			File.WriteAllLines(Path, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static bool HasKey(string key) => values.ContainsKey(key);
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Color fogColor;
		public static Material skybox;
	}

	public static class QualitySettings
	{
		static int level;
		/// <summary>
		/// Only stores the index and ignores the second argument; Unity also switches the rendering
		/// quality.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
		public static int GetQualityLevel() => level;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// Only stored here; in Unity it controls whether the device dims its screen.
		/// </summary>
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	/// <summary>Logs go to standard error; a drawn ray is logged as its start and direction.</summary>
	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) => Console.Error.WriteLine("ray " + start + " " + dir);
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(float value) => (int)value;
	}
}
