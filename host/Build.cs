// Helpers for the scene builders: objects made by hierarchy path, holding the components that the
// scene's inspector would hold.
using System.Linq;
using UnityEngine;

static class Build
{
	/// <summary>Finds or makes the object at a path of names from a root, inactive ones too.</summary>
	public static GameObject At(string path)
	{
		Transform parent = null;
		foreach (string part in path.Split('/'))
		{
			Transform next = parent == null ? Engine.Roots.FirstOrDefault(t => t.name == part) : parent.Find(part);
			if (next == null)
			{
				next = new GameObject(part).transform;
				next.parent = parent;
			}
			parent = next;
		}
		return parent.gameObject;
	}

	public static T At<T>(string path) where T : Component, new()
	{
		GameObject go = At(path);
		T component = go.GetComponent<T>();
		return component != null ? component : go.AddComponent<T>();
	}

	public static UILabel Label(string path, string text = "")
	{
		UILabel label = At<UILabel>(path);
		label.text = text;
		return label;
	}

	/// <summary>A tappable object: collider and button, with a child label when it shows text.</summary>
	public static GameObject Button(string path, string text = null)
	{
		At<BoxCollider>(path);
		At<UIButton>(path);
		if (text != null) Label(path + "/Label", text);
		return At(path);
	}

	/// <summary>A button wired in the inspector to a script's public method.</summary>
	public static GameObject Button(string path, string text, MonoBehaviour target, string method)
	{
		GameObject button = Button(path, text);
		button.GetComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
		return button;
	}

	public static GameObject Hidden(string path)
	{
		GameObject go = At(path);
		go.SetActive(false);
		return go;
	}
}
