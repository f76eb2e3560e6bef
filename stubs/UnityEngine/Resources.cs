// Stand-in for the Unity engine: Resources read from the folder Resources beside this assembly
// (text files, JSON prefabs, PNG sprites, WAV clips) and PlayerPrefs kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static string Folder { get { return Path.Combine(Path.GetDirectoryName(typeof(Resources).Assembly.Location), "Resources"); } }

		public static Object Load(string path)
		{
			string file = Path.Combine(Folder, path);
			if (File.Exists(file + ".txt"))
			{
				TextAsset asset = new TextAsset();
				asset.name = Path.GetFileName(path);
				asset.text = File.ReadAllText(file + ".txt");
				return asset;
			}
			if (File.Exists(file + ".prefab"))
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file + ".prefab")))
					return Prefab(doc.RootElement);
			}
			return null;
		}

		// Assets are read once and then served again, as the engine keeps them loaded.
		static Dictionary<string, Object[]> loaded = new Dictionary<string, Object[]>();

		public static T[] LoadAll<T>(string path) where T : Object, new()
		{
			Object[] assets;
			string key = typeof(T).Name + ":" + path;
			if (!loaded.TryGetValue(key, out assets))
			{
				assets = ReadAll<T>(path);
				loaded[key] = assets;
			}
			return Array.ConvertAll(assets, asset => (T)asset);
		}

		static Object[] ReadAll<T>(string path) where T : Object, new()
		{
			string folder = Path.Combine(Folder, path);
			List<Object> found = new List<Object>();
			if (!Directory.Exists(folder)) return found.ToArray();
			// Unity's LoadAll<T> chooses assets by their type, while this stub chooses files by
			// extension: WAV for AudioClip and PNG for every other T, so other kinds of asset in
			// the folder are never found.
			string[] files = Directory.GetFiles(folder, typeof(T) == typeof(AudioClip) ? "*.wav" : "*.png");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
			{
				// Each asset here is a new, empty T that carries only the file name, unlike Unity,
				// which returns the loaded sprite or clip with its pixels or samples.
				T asset = new T();
				asset.name = Path.GetFileNameWithoutExtension(file);
				found.Add(asset);
			}
			return found.ToArray();
		}

		// A prefab: {"name", "tag", "components": {"Type": {"field": value}}, "children": [...]}.
		static GameObject Prefab(JsonElement json)
		{
			JsonElement value;
			GameObject go = new GameObject(json.TryGetProperty("name", out value) ? value.GetString() : "GameObject", false);
			if (json.TryGetProperty("tag", out value)) go.tag = value.GetString();
			if (json.TryGetProperty("components", out value))
				foreach (JsonProperty component in value.EnumerateObject())
				{
					Component c = (Component)Activator.CreateInstance(ComponentType(component.Name));
					go.AddComponentInternal(c);
					foreach (JsonProperty field in component.Value.EnumerateObject())
					{
						FieldInfo f = c.GetType().GetField(field.Name);
						f.SetValue(c, FieldValue(f.FieldType, field.Value));
					}
				}
			if (json.TryGetProperty("children", out value))
				foreach (JsonElement child in value.EnumerateArray())
					Prefab(child).transform.SetParent(go.transform, false);
			return go;
		}

		static Type ComponentType(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = assembly.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			}
			throw new ArgumentException("No component type " + name);
		}

		static object FieldValue(Type type, JsonElement value)
		{
			if (type.IsEnum) return Enum.Parse(type, value.GetString());
			if (type == typeof(Vector2)) return new Vector2(value[0].GetSingle(), value[1].GetSingle());
			if (type == typeof(string)) return value.GetString();
			if (type == typeof(bool)) return value.GetBoolean();
			if (type == typeof(int)) return value.GetInt32();
			return value.GetSingle();
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int split = line.LastIndexOf('=');
							if (split > 0) values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
						}
				}
				return values;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}

		internal static void Clear() { values = null; }
	}
}
