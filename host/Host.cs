// The host's part of the engine: the scene builders, and the typed commands listed in README.md
// (tap, type, select, drag, key, wait, show), each followed by a few frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Host
{
	/// <summary>Game time run after each command, so that taps and scene loads settle.</summary>
	const double Settle = 0.1;

	public Host()
	{
		Engine.Reset();
		foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.Name.EndsWith("Scene")))
		{
			Engine.RegisterScene(m.Name.Substring(0, m.Name.Length - "Scene".Length), () => m.Invoke(null, null));
		}
	}

	public void Start(string scene)
	{
		Engine.LoadScene(scene);
		Engine.Run(Settle);
	}

	public void Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0])
		{
			case "":
				return;
			case "tap":
				Tap(rest);
				break;
			case "type":
				WithTarget(rest, (go, text) =>
				{
					UIInput input = go.GetComponent<UIInput>();
					if (input != null) input.value = text;
					else go.GetComponent<UILabel>().text = text;
				});
				break;
			case "select":
				WithTarget(rest, (go, item) => go.GetComponent<UIPopupList>().selection = item);
				break;
			case "drag":
				WithTarget(rest, (go, y) => go.transform.position = new Vector3(go.transform.position.x, float.Parse(y, CultureInfo.InvariantCulture), go.transform.position.z));
				break;
			case "key":
				if (rest == "space") Engine.PressKey(KeyCode.Space);
				Engine.Frame();
				break;
			case "wait":
				Engine.Run(double.Parse(rest, CultureInfo.InvariantCulture));
				return;
			case "show":
				Show();
				return;
			default:
				Engine.Print("Unknown command: " + words[0]);
				return;
		}
		Engine.Run(Settle);
	}

	void Tap(string target)
	{
		Engine.PressMouse();
		if (target == string.Empty)
		{
			Engine.Frame();
			return;
		}
		GameObject go = Resolve(target);
		if (go == null)
		{
			Engine.Print("Nothing to tap at " + target);
			Engine.Frame();
			return;
		}
		Input.mousePosition = go.transform.position;
		bool reached = false;
		Engine.Frame(() => reached = UICamera.Tap(go));
		if (!reached) Engine.Print(target + " does not respond");
	}

	/// <summary>The longest leading part of the words that names an object is the target; the rest is the value.</summary>
	void WithTarget(string rest, Action<GameObject, string> act)
	{
		string[] words = rest.Split(' ');
		for (int n = words.Length - 1; n > 0; n--)
		{
			GameObject go = Resolve(string.Join(" ", words.Take(n)));
			if (go != null)
			{
				act(go, string.Join(" ", words.Skip(n)));
				Engine.Frame();
				return;
			}
		}
		Engine.Print("Nothing found at " + rest);
	}

	/// <summary>The active object at a hierarchy path, or else the tappable object whose label reads the text.</summary>
	static GameObject Resolve(string target)
	{
		GameObject go = GameObject.Find(target);
		if (go != null) return go;
		foreach (UILabel label in ActiveLabels().Where(l => l.text == target))
		{
			for (Transform t = label.transform; t != null; t = t.parent)
			{
				if (t.GetComponent<Collider>() != null || t.GetComponent<UIButton>() != null || t.GetComponent<UIEventListener>() != null) return t.gameObject;
			}
		}
		return null;
	}

	static IEnumerable<UILabel> ActiveLabels()
	{
		return Engine.Roots.ToList().SelectMany(r => r.GetComponentsInChildren<UILabel>());
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	void Show()
	{
		Engine.Print("Scene: " + Application.loadedLevelName);
		foreach (UILabel label in ActiveLabels()) Engine.Print("  " + PathOf(label.transform) + " = " + label.text.Replace("\n", "\\n"));
	}
}
