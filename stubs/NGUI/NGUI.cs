// Stand-in for the NGUI user-interface library: widgets, buttons, inputs, popup lists, event
// delegates, tweens and the tap dispatch, with only the members that the game's scripts call.
// Nothing is drawn. Written for this project; not NGUI's code.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int height;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public int fontSize;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
	public Vector2 clipOffset;
}

public class UIButton : MonoBehaviour
{
	public string normalSprite = string.Empty;
	public Color defaultColor = Color.white;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>Clickable while enabled and its collider is on; setting it switches the collider.</summary>
	public bool isEnabled
	{
		get { Collider c = GetComponent<Collider>(); return enabled && (c == null || c.enabled); }
		set { Collider c = GetComponent<Collider>(); if (c != null) c.enabled = value; }
	}
}

/// <summary>The value shows on its label.</summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;

	public string value { get { return label.text; } set { label.text = value; } }
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mSelection = string.Empty;

	/// <summary>A new selection fires onChange.</summary>
	public string selection
	{
		get { return mSelection; }
		set
		{
			if (mSelection == value) return;
			mSelection = value;
			EventDelegate.Execute(onChange);
		}
	}

	public string value { get { return selection; } set { selection = value; } }
}

/// <summary>A callback, or a target's method by name whose parameters are filled from <see cref="parameters"/>.</summary>
public class EventDelegate
{
	public delegate void Callback();

	public class Parameter
	{
		public Object obj;
	}

	readonly Callback callback;
	readonly MonoBehaviour target;
	readonly MethodInfo method;
	public Parameter[] parameters = new Parameter[0];

	public EventDelegate(Callback call) { callback = call; }

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		parameters = method.GetParameters().Select(p => new Parameter()).ToArray();
	}

	public void Execute()
	{
		if (callback != null) callback();
		else if (target != null) method.Invoke(target, parameters.Select(p => (object)p.obj).ToArray());
	}

	public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToList()) d.Execute();
	}
}

/// <summary>Plays over its duration in game time, then sets the end value and fires onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 0.2f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	double startTime = -1;

	public void Play(bool forward)
	{
		startTime = Engine.Time;
	}

	protected abstract void Finish();

	void Update()
	{
		if (startTime < 0 || Engine.Time - startTime < duration) return;
		startTime = -1;
		Finish();
		EventDelegate.Execute(onFinished);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Finish() { transform.localScale = to; }
}

public class TweenAlpha : UITweener
{
	public float from = 1;
	public float to;

	protected override void Finish()
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, to);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

/// <summary>NGUI's event dispatch: a tap on an object.</summary>
public static class UICamera
{
	/// <summary>
	/// Reaches the object only while it is active, its collider (if any) is enabled and its button
	/// (if any) is enabled; then runs its listener, its button's onClick list and its OnMouseDown.
	/// </summary>
	public static bool Tap(GameObject go)
	{
		Collider collider = go.GetComponent<Collider>();
		UIButton button = go.GetComponent<UIButton>();
		if (!go.activeInHierarchy || (collider != null && !collider.enabled) || (button != null && !button.isEnabled)) return false;
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener != null && listener.onClick != null) listener.onClick(go);
		if (button != null) EventDelegate.Execute(button.onClick);
		foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) Engine.Call(b, "OnMouseDown");
		return true;
	}
}
