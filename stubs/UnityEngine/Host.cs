// Stand-in for the game engine (UnityEngine 4.x): the player loop on simulated time, scene loading,
// input, time, application and stored preferences. Host is the host-only part that the start and
// the tests drive; the rest is the engine's API as the game's scripts call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// One frame advances this much simulated real time.
		public const float FrameTime = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static bool loading;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(Object obj, double when)> destroys = new List<(Object, double)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingScene;
		static Vector2? click;
		static GameObject pressed, released;
		static double scaled, fixedTime;
		static int frame;

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		// A fresh engine: no objects, time at zero, the given random seed.
		public static void Reset(int seed)
		{
			objects.Clear(); invokes.Clear(); routines.Clear(); destroys.Clear();
			pendingScene = null; click = null; pressed = released = null; quit = false;
			scaled = fixedTime = 0; frame = 0;
			Time.time = Time.realtimeSinceStartup = 0; Time.timeScale = 1;
			Random.seed = seed;
		}

		public static GameObject Find(string name) => objects.LastOrDefault(g => g.name == name && g.activeInHierarchy) ?? objects.LastOrDefault(g => g.name == name);

		// A click at a GUI point (y down): the pointer goes down and up in the next frame.
		public static void Click(float x, float y)
		{
			click = new Vector2(x, y);
			Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		}

		// Pointer down on a scene object (OnMouseDown) in the next frame; Release sends OnMouseUp.
		public static void Press(GameObject target) => pressed = target;
		public static void Release(GameObject target) => released = target;

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime) && !quit; i++)
				Frame();
		}

		public static void Frame()
		{
			frame++;
			Time.realtimeSinceStartup += FrameTime;
			scaled += FrameTime * Time.timeScale;
			while (fixedTime + Time.fixedDeltaTime <= scaled + 1e-6)
			{
				fixedTime += Time.fixedDeltaTime;
				Time.time = (float)fixedTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Starts();
				Broadcast("FixedUpdate");
			}
			Time.time = (float)scaled;
			Time.deltaTime = FrameTime * Time.timeScale;
			Starts();
			Input.buttonDown = click != null || pressed != null;
			if (pressed != null) Send(pressed, "OnMouseDown");
			if (released != null) Send(released, "OnMouseUp");
			pressed = released = null;
			Broadcast("Update");
			RunInvokes();
			RunRoutines();
			GUI.record.Clear();
			GUI.click = click;
			Broadcast("OnGUI", m =>
			{
				GUI.enabled = true;
				GUI.color = Color.white;
				return true;
			});
			GUI.click = click = null;
			Input.buttonDown = false;
			foreach (var d in destroys.Where(d => d.when <= scaled).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
			if (pendingScene != null) LoadScene();
		}

		internal static void LoadLevel(string name) => pendingScene = name;

		static void LoadScene()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep).ToList())
				DestroyNow(g);
			Application.loadedLevelName = name;
			int first = objects.Count;
			loading = true;
			scenes[name]();
			loading = false;
			foreach (var g in objects.Skip(first).ToList())
			{
				foreach (var c in g.components.OfType<MonoBehaviour>())
					Serialize(c);
				AwakenOwn(g);
			}
		}

		// A scene holds its components' public lists, arrays and strings: none of them is null.
		static void Serialize(MonoBehaviour c)
		{
			foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(c) == null && !f.IsInitOnly)
				{
					if (f.FieldType == typeof(string)) f.SetValue(c, string.Empty);
					else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj is object) destroys.Add((obj, scaled + t));
		}

		static void DestroyNow(Object obj)
		{
			if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			var g = (GameObject)obj;
			g.transform.Attach(null);
			foreach (var o in g.Tree().ToList())
			{
				o.destroyed = true;
				objects.Remove(o);
			}
		}

		// Awake then OnEnable for what just became active; Start comes before its first update.
		internal static void Awaken(GameObject g)
		{
			if (loading || !g.activeInHierarchy) return;
			foreach (var o in g.Tree().ToList())
				AwakenOwn(o);
		}

		static void AwakenOwn(GameObject g)
		{
			if (g.activeInHierarchy)
				foreach (var c in g.components.OfType<MonoBehaviour>().ToList())
					Awaken(c);
		}

		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour m) || !c.gameObject.activeInHierarchy) return;
			if (!m.awoken)
			{
				m.awoken = true;
				Call(m, "Awake", null);
			}
			if (m.enabled) Call(m, "OnEnable", null);
		}

		static void Starts() => Broadcast("Start", m => !m.started && (m.started = true));

		// Each behaviour is checked again just before its call, since an earlier call may have
		// deactivated, disabled or destroyed it.
		static void Broadcast(string message, Func<MonoBehaviour, bool> before = null)
		{
			foreach (var m in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				if (!m.Dead && m.enabled && m.awoken && m.gameObject.activeInHierarchy && (before == null || before(m)))
					Call(m, message, null);
		}

		static void Send(GameObject target, string message)
		{
			if (!target.Dead && target.activeInHierarchy)
				target.SendMessage(message);
		}

		// Calls a message by name, public or not; an exception is reported and the frame goes on,
		// as the engine does.
		internal static void Call(MonoBehaviour target, string name, object value)
		{
			var key = (target.GetType(), name);
			if (!methods.TryGetValue(key, out var method))
			{
				for (var t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(mi => mi.Name == name && mi.GetParameters().Length <= 1).OrderBy(mi => mi.GetParameters().Length == (value == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
				methods[key] = method;
			}
			if (method == null) return;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine("Exception in " + target.GetType().Name + "." + name + ": " + e.InnerException);
			}
		}

		internal static void Schedule(MonoBehaviour owner, string method, float time, float repeat) =>
			invokes.Add(new Invocation { owner = owner, method = method, when = scaled + time, repeat = repeat });

		static void RunInvokes()
		{
			foreach (var i in invokes.ToList())
			{
				if (i.owner.Dead) invokes.Remove(i);
				if (!invokes.Contains(i) || i.when > scaled + 1e-6) continue;
				if (i.repeat < 0) invokes.Remove(i);
				else i.when += Math.Max(i.repeat, FrameTime);
				Call(i.owner, i.method, null);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Step(new Routine { owner = owner, routine = routine });

		static void Step(Routine r)
		{
			routines.Remove(r);
			if (!r.routine.MoveNext()) return;
			r.until = Time.time + ((r.routine.Current as WaitForSeconds)?.seconds ?? 0f);
			r.frame = frame;
			routines.Add(r);
		}

		// A coroutine stops when its object is deactivated or destroyed.
		static void RunRoutines()
		{
			foreach (var r in routines.ToList())
			{
				if (r.owner.Dead || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame != frame && scaled + 1e-6 >= r.until) Step(r);
			}
		}

		internal class Invocation { public MonoBehaviour owner; public string method; public double when; public float repeat; }
		class Routine { public MonoBehaviour owner; public IEnumerator routine; public double until; public int frame; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		/// <summary>
		/// These are plain writable fields here; in Unity, time, deltaTime and realtimeSinceStartup
		/// are read-only properties.
		/// </summary>
		public static float time, deltaTime, realtimeSinceStartup;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		/// <summary>
		/// Always LinuxPlayer in this stub, whatever it runs on, unlike Unity, which reports the
		/// platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static void LoadLevel(string name) => Host.LoadLevel(name);
		public static void Quit() => Host.quit = true;
	}

	public static class Screen
	{
		/// <summary>
		/// Writable fields here, set by the host; in Unity, Screen.width and height are read-only
		/// and follow the window.
		/// </summary>
		public static int width = 800, height = 450;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool buttonDown;
		/// <summary>
		/// Always 0 here, so touch input never arrives, unlike Unity on a touch device.
		/// </summary>
		public static int touchCount => 0;
		/// <summary>
		/// Only Fire1 is known, and it is down only in a frame with a click or press. Any other
		/// name gives false, whereas Unity throws for a button not set up in the Input Manager.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && buttonDown;
		/// <summary>
		/// Ignores the index and always gives a Began touch at the mouse position, unlike Unity,
		/// whose touches come from the device.
		/// </summary>
		public static Touch GetTouch(int index) => new Touch { position = new Vector2(mousePosition.x, mousePosition.y) };
	}

	// Kept in a file named by the host, so a later run reads what an earlier one wrote.
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		public static string file
		{
			get => path;
			set
			{
				path = value;
				values = File.Exists(value) ? File.ReadAllLines(value).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			}
		}

		public static int GetInt(string key) => values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : 0;
		public static string GetString(string key) => values.TryGetValue(key, out var v) ? v : string.Empty;
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static void SetString(string key, string value) => Set(key, value);

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		static void Set(string key, string value)
		{
			values[key] = value;
			Save();
		}

		/// <summary>
		/// Writes the whole file on every set and on DeleteAll. Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit, and this stub has no public Save.
		/// </summary>
		static void Save()
		{
			if (path != null) File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}
}
