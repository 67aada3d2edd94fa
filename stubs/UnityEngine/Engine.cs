// Stand-in for the Unity engine's player loop: the loaded scene, Awake/Start/Update, coroutines,
// deferred Destroy and scene loading, input, time and the log. Its Engine class is what the host
// drives; the rest are the Unity members that the game's scripts call. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>Waits for game time, not wall time.</summary>
	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal double resumeAt;
		internal int yieldFrame;
		internal bool done;
	}

	public enum KeyCode
	{
		None = 0,
		Space = 32,
	}

	public static class Input
	{
		public static Vector3 mousePosition;

		/// <summary>
		/// A single click reads as both down and up in the same frame, and only button 0 ever has
		/// one; Unity tracks the press and the release separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.MouseClicked; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.MouseClicked; }

		public static bool GetKeyDown(KeyCode key) { return Engine.KeysDown.Contains(key); }
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.SceneName; } }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.PendingScene = name; }
	}

	public static class Debug
	{
		/// <summary>
		/// This is fixed false here; Unity gives true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }

		public static void LogError(object message) { Engine.Print("Error: " + message); }
	}

	/// <summary>The engine's loop, driven by the host one frame at a time.</summary>
	public static class Engine
	{
		public const double Step = 0.02;
		public static TextWriter Output = Console.Out;
		public static readonly List<Transform> Roots = new List<Transform>();
		public static string SceneName = string.Empty;
		public static double Time { get { return frame * Step; } }

		internal static string PendingScene;
		internal static bool MouseClicked;
		internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();

		static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		static readonly List<Object> DestroyQueue = new List<Object>();
		static int frame;
		static bool building;

		public static void Print(string line) { Output.WriteLine(line); }

		public static void RegisterScene(string name, Action build) { Scenes[name] = build; }

		/// <summary>Forgets the scene and everything running in it; a test's fresh start.</summary>
		public static void Reset()
		{
			Roots.Clear();
			Coroutines.Clear();
			DestroyQueue.Clear();
			KeysDown.Clear();
			MouseClicked = false;
			PendingScene = null;
			SceneName = string.Empty;
			frame = 0;
		}

		/// <summary>Loads a scene now: the old one's objects go, the builder makes the new one, then Awake runs.</summary>
		public static void LoadScene(string name)
		{
			Action build;
			if (!Scenes.TryGetValue(name, out build))
			{
				Print("Scene " + name + " is not built yet");
				return;
			}
			// The old objects are only marked destroyed, so no OnDestroy or OnDisable runs, though
			// Unity calls them when a scene unloads.
			foreach (Transform root in Roots.ToList()) MarkDestroyed(root.gameObject);
			Roots.Clear();
			Coroutines.Clear();
			SceneName = name;
			Print("Loaded scene " + name);
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (Transform root in Roots.ToList()) Wake(root.gameObject);
		}

		/// <summary>One frame: Start, the input action, Update, coroutines, then the end of the frame.</summary>
		public static void Frame(Action input = null)
		{
			frame++;
			List<MonoBehaviour> live = LiveBehaviours();
			foreach (MonoBehaviour b in live)
			{
				if (!b.started && b.enabled && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			if (input != null) Guard(input);
			foreach (MonoBehaviour b in live)
			{
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");
			}
			ResumeCoroutines(false);
			ResumeCoroutines(true);
			foreach (Object o in DestroyQueue.ToList()) Remove(o);
			DestroyQueue.Clear();
			MouseClicked = false;
			KeysDown.Clear();
			if (PendingScene != null)
			{
				string name = PendingScene;
				PendingScene = null;
				LoadScene(name);
			}
		}

		public static void Run(double seconds)
		{
			int frames = (int)Math.Round(seconds / Step);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void PressKey(KeyCode key) { KeysDown.Add(key); }

		public static void PressMouse() { MouseClicked = true; }

		public static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
			{
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
			}
		}

		static bool InScene(GameObject go)
		{
			Transform t = go.transform;
			while (t.parent != null) t = t.parent;
			return Roots.Contains(t);
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			return Roots.ToList().SelectMany(r => Tree(r.gameObject)).Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();
		}

		/// <summary>Runs Awake on the components below go that are active and still waiting.</summary>
		internal static void Wake(GameObject go)
		{
			if (building || !go.activeInHierarchy || !InScene(go)) return;
			foreach (GameObject g in Tree(go).Where(x => x.activeInHierarchy).ToList())
			{
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (b.awoken || !g.activeInHierarchy) continue;
					b.awoken = true;
					// Only Awake runs; OnEnable, which Unity calls right after Awake, is never
					// called here.
					Call(b, "Awake");
				}
			}
		}

		static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls a message method (Awake, Start, Update, OnMouseDown) if the script has one.</summary>
		public static void Call(MonoBehaviour b, string message)
		{
			MethodInfo method;
			if (!Methods.TryGetValue((b.GetType(), message), out method))
			{
				for (Type t = b.GetType(); t != null && method == null; t = t.BaseType)
				{
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				Methods[(b.GetType(), message)] = method;
			}
			// A Start or OnMouseDown written as a coroutine only returns its IEnumerator, which is
			// dropped, so its body never runs; Unity runs such a message as a coroutine.
			if (method != null) Guard(() => method.Invoke(b, null));
		}

		/// <summary>As in Unity, an exception is logged and the frame goes on.</summary>
		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Print("Exception: " + inner.GetType().Name + ": " + inner.Message + " " + inner.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, name = name };
			co.stack.Push(routine);
			Coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in Coroutines.Where(c => c.owner == owner && c.name == name)) co.done = true;
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved = false;
				Guard(() => moved = top.MoveNext());
				if (co.done) return;
				if (!moved)
				{
					co.stack.Pop();
					co.done = co.stack.Count == 0;
					continue;
				}
				if (top.Current is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				co.waitFor = top.Current;
				co.yieldFrame = frame;
				if (top.Current is WaitForSeconds wait) co.resumeAt = Time + wait.seconds;
				return;
			}
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in Coroutines.ToList())
			{
				// Only destruction ends a coroutine here; Unity also stops a behaviour's
				// coroutines when its GameObject is deactivated.
				if (co.done || co.owner.destroyed) continue;
				object w = co.waitFor;
				bool ready = endOfFrame ? w is WaitForEndOfFrame
					: w is WaitForSeconds ? Time + 1e-6 >= co.resumeAt
					: w is Coroutine other ? other.done
					: w is WWW www ? www.isDone
					: !(w is WaitForEndOfFrame) && frame > co.yieldFrame;
				if (ready) Advance(co);
			}
			Coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}

		internal static void DestroyLater(Object obj) { DestroyQueue.Add(obj); }

		static void Remove(Object obj)
		{
			if (obj is GameObject go)
			{
				Transform parent = go.transform.parent;
				(parent == null ? Roots : parent.children).Remove(go.transform);
				MarkDestroyed(go);
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (GameObject g in Tree(go))
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
		}

		/// <summary>Copies an object and its children, components and their inner references; Awake runs on the copy.</summary>
		internal static Object Instantiate(Object original, Vector3? position)
		{
			GameObject source = original is Component comp ? comp.gameObject : (GameObject)original;
			var map = new Dictionary<object, object>();
			GameObject copy = Copy(source, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			foreach (Component o in map.Values.OfType<Component>().Where(c => !(c is Transform)))
			{
				for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(o);
						if (value != null && map.ContainsKey(value)) f.SetValue(o, map[value]);
						else if (value is IList list && f.FieldType.IsGenericType) f.SetValue(o, Activator.CreateInstance(f.FieldType, list));
					}
				}
			}
			Wake(copy);
			return original is Component ? (Object)map[original] : copy;
		}

		static GameObject Copy(GameObject source, Dictionary<object, object> map)
		{
			bool wasBuilding = building;
			building = true;
			GameObject copy = new GameObject(source.name);
			copy.activeSelfValue = source.activeSelfValue;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				// MemberwiseClone copies every field, private and unserialized ones too, where
				// Unity's Instantiate copies only serialized fields.
				Component clone = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
				if (clone is MonoBehaviour b) b.awoken = b.started = false;
				copy.Attach(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, map).transform.parent = copy.transform;
			building = wasBuilding;
			return copy;
		}
	}
}
