// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform, colliders, camera, audio and text assets): only the members that the game's scripts
// call, with the behaviours they rely on. Written for this project; not Unity's code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position); }

		/// <summary>Takes effect at the end of the frame; null does nothing.</summary>
		public static void Destroy(Object obj) { if ((object)obj != null) Engine.DestroyLater(obj); }

		/// <summary>As in Unity, a destroyed object compares equal to null.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Roots.Add(transform);
		}

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy { get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		/// <summary>Activating wakes the components that waited for it.</summary>
		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			activeSelfValue = value;
			Engine.Wake(this);
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>Searches this object and its children depth first, active objects only.</summary>
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			Engine.Wake(this);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		/// <summary>"A/B/C" is a path from a root; a plain name finds any object. Active objects only.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			if (parts.Length == 1)
			{
				return Engine.Roots.SelectMany(r => Engine.Tree(r.gameObject)).FirstOrDefault(g => g.name == name && g.activeInHierarchy);
			}
			IEnumerable<Transform> level = Engine.Roots;
			Transform found = null;
			foreach (string part in parts)
			{
				found = level.FirstOrDefault(t => t.name == part && t.gameObject.activeSelf);
				if (found == null) return null;
				level = found.children;
			}
			return found.gameObject;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		/// <summary>Runs the routine at once up to its first yield.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, null, routine); }

		/// <summary>Starts the method of that name (private ones too) under its name.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			var method = GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			return Engine.StartCoroutine(this, methodName, (IEnumerator)method.Invoke(this, null));
		}

		/// <summary>Stops every coroutine started under that name, the running one too.</summary>
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
	}

	public class Transform : Component
	{
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;

		public Transform parent
		{
			get { return parentValue; }
			set
			{
				(parentValue == null ? Engine.Roots : parentValue.children).Remove(this);
				parentValue = value;
				(value == null ? Engine.Roots : value.children).Add(this);
				Engine.Wake(gameObject);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>The child of that name, inactive ones too.</summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }

		/// <summary>World position: the parents' positions plus the local one (no scaling).</summary>
		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
			set { localPosition = parentValue == null ? value : value - parentValue.position; }
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
	}

	/// <summary>No renderer here: screen and world points are the same.</summary>
	public class Camera : Behaviour
	{
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class AudioClip : Object
	{
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>The speaker's stand-in: Play prints the clip's resource path.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1;

		public void Play() { if (clip != null) Engine.Print("[sound] " + clip.name); }

		public void Stop() { }
	}
}
