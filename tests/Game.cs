using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host as a player drives it, on fresh saved data, with its printed lines kept.
/// </summary>
public sealed class Game
{
	public readonly Host Host;
	readonly StringWriter output = new StringWriter();

	/// <param name="setup">Runs on the fresh saved data before the scene loads.</param>
	public Game(string scene, Action setup = null)
	{
		PlayerPrefs.FilePath = null;
		PlayerPrefs.DeleteAll();
		Engine.Output = output;
		typeof(UpdateEvent).GetField("OnUpdateEvent", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
		Host = new Host();
		if (setup != null) setup();
		Host.Start(scene);
	}

	public void Do(params string[] commands)
	{
		foreach (string command in commands) Host.Execute(command);
	}

	public string Scene { get { return Application.loadedLevelName; } }

	public string Log { get { return output.ToString(); } }

	/// <summary>Whether the scene was loaded at some point.</summary>
	public bool Reached(string scene)
	{
		return Log.Contains("Loaded scene " + scene + "\n");
	}

	/// <summary>The text of the active label at that path.</summary>
	public string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
}
