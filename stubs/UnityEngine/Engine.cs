// Stand-in for the Unity engine's player loop (not a Unity name): the host program registers
// scene builders, runs fixed frames (Awake/OnEnable/Start, Update, invokes, coroutines, end of
// frame, scene switch, in Unity's order), passes key presses and pause/quit on, and reads back
// what the screen shows as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Something on screen that shows a text, sprite or texture (the NGUI widgets), or a mark
	/// (a disabled button); null or empty while it shows nothing.
	/// </summary>
	internal interface IShown
	{
		string Shown { get; }
	}

	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<Invocation> invokes = new List<Invocation>();
		private static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		private static string pendingScene;
		private static AsyncOperation pendingLoad;
		private static int frame;
		private static bool paused;

		/// <summary>Where Debug writes; the console unless a test swaps it.</summary>
		public static TextWriter Log = Console.Out;

		public static string ActiveScene { get; private set; }

		internal static IEnumerable<GameObject> Objects
		{
			get { return objects.ToArray(); }
		}

		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object waitFor;
			public int since;
		}

		private class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		public static void AddScene(string name, Action builder)
		{
			scenes[name] = builder;
		}

		/// <summary>Unloads the current scene and builds the named one at once.</summary>
		public static void LoadScene(string name)
		{
			Unload();
			ActiveScene = name;
			scenes[name]();
		}

		internal static AsyncOperation LoadLevelAsync(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded");
				return new AsyncOperation { isDone = true };
			}
			pendingScene = name;
			pendingLoad = new AsyncOperation();
			return pendingLoad;
		}

		/// <summary>
		/// Drops the scene with its OnDisable/OnDestroy messages and starts the clock again, for a
		/// fresh run (tests).
		/// </summary>
		public static void Reset()
		{
			Unload();
			ActiveScene = null;
			pendingScene = null;
			paused = false;
			Time.timeScale = 1f;
			Time.Restart();
			Input.Clear();
			frame = 0;
		}

		/// <summary>The player quits: OnApplicationQuit, then the scene is torn down.</summary>
		public static void Quit()
		{
			Broadcast("OnApplicationQuit", null);
			Unload();
		}

		/// <summary>The app goes to the background or comes back; no frame runs in between.</summary>
		public static void Pause(bool isPause)
		{
			paused = isPause;
			Broadcast("OnApplicationPause", isPause);
		}

		public static void PressKey(string key)
		{
			Input.Press(key);
		}

		/// <summary>
		/// Runs the frames of that many seconds; while paused none runs, and the seconds pass on the
		/// system clock alone.
		/// </summary>
		public static void Run(float seconds)
		{
			if (paused)
			{
				System.Threading.Thread.Sleep((int)(seconds * 1000f));
				return;
			}
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		public static void Frame()
		{
			if (paused)
			{
				return;
			}
			frame++;
			Time.Advance(FrameTime);

			MonoBehaviour[] snapshot = behaviours.ToArray();
			foreach (MonoBehaviour b in snapshot)
			{
				if (!b.engineAwoken && Live(b))
				{
					b.engineAwoken = true;
					Invoke(b, "Awake", null);
					if (b.enabled)
					{
						Invoke(b, "OnEnable", null);
					}
				}
			}
			foreach (MonoBehaviour b in snapshot)
			{
				if (!b.engineStarted && b.engineAwoken && b.enabled && Live(b))
				{
					b.engineStarted = true;
					Invoke(b, "Start", null);
				}
			}
			foreach (MonoBehaviour b in snapshot)
			{
				if (b.engineStarted && b.enabled && Live(b))
				{
					if (Time.timeScale > 0f)
					{
						Invoke(b, "FixedUpdate", null);
					}
					Invoke(b, "Update", null);
				}
			}

			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.due <= Time.time && !inv.target.destroyed)
				{
					invokes.Remove(inv);
					Invoke(inv.target, inv.method, null);
				}
			}

			Resume(false);
			Resume(true);
			Input.Clear();

			if (pendingScene != null)
			{
				string name = pendingScene;
				AsyncOperation load = pendingLoad;
				pendingScene = null;
				LoadScene(name);
				load.isDone = true;
			}
		}

		private static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.gameObject.activeInHierarchy;
		}

		private static void Resume(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!Live(r.owner))
				{
					routines.Remove(r);
					continue;
				}
				bool ready;
				if (r.waitFor is WaitForEndOfFrame)
				{
					ready = endOfFrame && r.since <= frame;
				}
				else if (r.waitFor is AsyncOperation)
				{
					ready = !endOfFrame && ((AsyncOperation)r.waitFor).isDone;
				}
				else
				{
					ready = !endOfFrame && r.since < frame;
				}
				if (ready)
				{
					Step(r);
				}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			if (!Live(owner))
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		private static void Step(Routine r)
		{
			if (!r.body.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			r.waitFor = r.body.Current;
			// A wait for the end of frame asked during the end-of-frame pass waits for the next one.
			r.since = frame;
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay)
		{
			invokes.Add(new Invocation { target = target, method = method, due = Time.time + delay });
		}

		internal static void AddObject(GameObject go)
		{
			objects.Add(go);
		}

		internal static void AddBehaviour(MonoBehaviour b)
		{
			behaviours.Add(b);
		}

		internal static void DestroyObject(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyObject(child.gameObject);
			}
			foreach (Component c in go.components.ToArray())
			{
				DestroyComponent(c);
			}
			go.transform.parent = null;
			go.destroyed = true;
			objects.Remove(go);
		}

		/// <summary>
		/// OnEnable or OnDisable to the awoken behaviours of an object shown or hidden, and of the
		/// children that it shows or hides with it.
		/// </summary>
		internal static void Activate(GameObject go, bool on)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.engineAwoken && b.enabled)
				{
					Invoke(b, on ? "OnEnable" : "OnDisable", null);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					Activate(child.gameObject, on);
				}
			}
		}

		internal static void DestroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				if (b.engineAwoken && b.enabled && c.gameObject.activeInHierarchy)
				{
					Invoke(b, "OnDisable", null);
				}
				if (b.engineAwoken)
				{
					Invoke(b, "OnDestroy", null);
				}
				behaviours.Remove(b);
			}
			c.destroyed = true;
			if (!(c is Transform))
			{
				c.gameObject.RemoveComponent(c);
			}
		}

		private static void Unload()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.engineAwoken && b.enabled && b.gameObject.activeInHierarchy)
				{
					Invoke(b, "OnDisable", null);
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.engineAwoken)
				{
					Invoke(b, "OnDestroy", null);
				}
				b.destroyed = true;
			}
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
			}
			behaviours.Clear();
			objects.Clear();
			routines.Clear();
			invokes.Clear();
		}

		private static void Broadcast(string message, object value)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (Live(b))
				{
					Invoke(b, message, value == null ? null : new object[] { value });
				}
			}
		}

		/// <summary>
		/// Unity's SendMessage: every script on the object that has the method, public or private,
		/// gets the call; an object that is not active gets none. False when none has it.
		/// </summary>
		public static bool SendMessage(GameObject go, string method, object value)
		{
			if (!go.activeInHierarchy)
			{
				return false;
			}
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour && Find(c.GetType(), method).Length > 0)
				{
					received = true;
					Invoke(c, method, value == null ? null : new object[] { value });
				}
			}
			return received;
		}

		/// <summary>
		/// Calls a method by name as Unity's messages do: private methods too, an argument
		/// converted to the parameter's type, and an argument dropped for a method that takes none.
		/// </summary>
		internal static object Invoke(Component target, string method, object[] args)
		{
			MethodInfo[] found = Find(target.GetType(), method);
			if (found.Length == 0)
			{
				return null;
			}
			int count = args == null ? 0 : args.Length;
			MethodInfo m = Array.Find(found, x => x.GetParameters().Length == count) ?? found[0];
			ParameterInfo[] ps = m.GetParameters();
			object[] call = new object[ps.Length];
			for (int i = 0; i < ps.Length && i < count; i++)
			{
				object a = args[i];
				Type want = ps[i].ParameterType;
				call[i] = a == null || want.IsInstanceOfType(a) ? a : Convert.ChangeType(a, want, System.Globalization.CultureInfo.InvariantCulture);
			}
			try
			{
				return m.Invoke(target, call);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		private static MethodInfo[] Find(Type type, string method)
		{
			string key = type.FullName + "." + method;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == method && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						{
							list.Add(m);
						}
					}
				}
				found = list.ToArray();
				methods[key] = found;
			}
			return found;
		}

		/// <summary>
		/// Finds an object by name anywhere in the scene, or by an "a/b" path where each part is
		/// looked for below the one before it; active objects first.
		/// </summary>
		public static GameObject Find(string path)
		{
			GameObject found = null;
			foreach (bool activeOnly in new[] { true, false })
			{
				List<GameObject> candidates = new List<GameObject>(objects);
				foreach (string part in path.Split('/'))
				{
					found = null;
					foreach (GameObject go in candidates)
					{
						if (go.name == part && (!activeOnly || go.activeInHierarchy))
						{
							found = go;
							break;
						}
					}
					if (found == null)
					{
						break;
					}
					candidates = Descendants(found.transform);
				}
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private static List<GameObject> Descendants(Transform t)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (Transform child in t.children)
			{
				list.Add(child.gameObject);
				list.AddRange(Descendants(child));
			}
			return list;
		}

		public static string PathOf(GameObject go)
		{
			return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
		}

		/// <summary>
		/// What the active scene shows: one line per active object with a shown text, sprite or
		/// texture, "path: what".
		/// </summary>
		public static string Screen()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in objects)
			{
				if (go.transform.parent == null)
				{
					Describe(go, sb);
				}
			}
			return sb.ToString();
		}

		private static void Describe(GameObject go, StringBuilder sb)
		{
			if (!go.activeSelf)
			{
				return;
			}
			List<string> shown = new List<string>();
			foreach (Component c in go.components)
			{
				IShown s = c as IShown;
				if (s != null && !string.IsNullOrEmpty(s.Shown))
				{
					shown.Add(s.Shown);
				}
			}
			if (shown.Count > 0)
			{
				sb.Append(PathOf(go)).Append(": ").Append(string.Join(" | ", shown)).Append('\n');
			}
			foreach (Transform child in go.transform.children)
			{
				Describe(child.gameObject, sb);
			}
		}
	}
}
