// Stand-in for the Unity engine's PlayerPrefs and Resources: saved values kept in a JSON file
// between runs, and the game's data files read from its Resources folder. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>Ints and strings are kept apart: a key read as another type gives the default.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> Values = new Dictionary<string, object>();
		static string file;

		/// <summary>Where the values are kept between runs; loads what the file holds.</summary>
		public static string FilePath
		{
			get { return file; }
			set
			{
				file = value;
				Values.Clear();
				if (file == null || !File.Exists(file)) return;
				foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
				{
					JsonElement v = p.Value.GetProperty("v");
					string type = p.Value.GetProperty("t").GetString();
					Values[p.Name] = type == "i" ? v.GetInt32() : (object)v.GetString();
				}
			}
		}

		public static void Save()
		{
			if (file == null) return;
			var data = Values.ToDictionary(p => p.Key, p => new Dictionary<string, object> { { "t", p.Value is int ? "i" : "s" }, { "v", p.Value } });
			File.WriteAllText(file, JsonSerializer.Serialize(data));
		}

		public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }

		public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void SetString(string key, string value) { Values[key] = value; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteAll() { Values.Clear(); }
	}

	/// <summary>Data files give a TextAsset, sound files an AudioClip named by its path, registered prefabs their GameObject.</summary>
	public static class Resources
	{
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly string[] Sounds = { ".wav", ".ogg", ".mp3" };
		static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

		/// <summary>Keeps a prefab out of the scene, for Load and Instantiate to copy.</summary>
		public static void RegisterPrefab(string path, GameObject prefab)
		{
			Engine.Roots.Remove(prefab.transform);
			Prefabs[path] = prefab;
		}

		public static Object Load(string path)
		{
			GameObject prefab;
			if (Prefabs.TryGetValue(path, out prefab)) return prefab;
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? string.Empty);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
			if (file == null) return null;
			if (Sounds.Contains(Path.GetExtension(file).ToLowerInvariant())) return new AudioClip { name = path };
			return new TextAsset { name = path, text = File.ReadAllText(file) };
		}

		public static Object Load(string path, Type type) { Object o = Load(path); return o != null && type.IsInstanceOfType(o) ? o : null; }

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}
}
