// Stand-in for the Unity engine: the application, the player loop, time, input, screen, the log
// and the attributes. PlayerLoop and the setters marked "stand-in" are for the host only.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum SystemLanguage { English, French, German, Russian, Spanish, Unknown }

	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		public static string persistentDataPath = ".";	// stand-in: settable
		public static SystemLanguage systemLanguage = LanguageOf(CultureInfo.CurrentCulture);	// stand-in: settable
		public static List<string> requestedLevels = new List<string>();	// stand-in: every level asked for

		static SystemLanguage LanguageOf(CultureInfo culture)
		{
			switch (culture.TwoLetterISOLanguageName)
			{
				case "en": return SystemLanguage.English;
				case "fr": return SystemLanguage.French;
				case "de": return SystemLanguage.German;
				case "ru": return SystemLanguage.Russian;
				case "es": return SystemLanguage.Spanish;
			}
			return SystemLanguage.Unknown;
		}

		// Scenes are not here: the host builds the scene that was asked for.
		public static void LoadLevel(string name)
		{
			foreach (GameObject go in GameObject.scene.ToArray())
				if (go.transform.parent == null && !go.keep) Object.Destroy(go);
			loadedLevelName = name;
			requestedLevels.Add(name);
		}

		public static void LoadLevelAdditive(string name) { requestedLevels.Add(name); }

		public static void Quit() { Console.WriteLine("Application: quit"); }

		public static void OpenURL(string url) { Console.WriteLine("Application: open " + url); }
	}

	public static class PlayerLoop
	{
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
		static int frame;

		// Runs one frame: pending Starts, Updates, coroutine steps and timed destroys.
		public static void Frame()
		{
			frame++;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>(Object.FindObjectsOfType<MonoBehaviour>());
			foreach (MonoBehaviour b in behaviours)
				if (b && !b.started)
				{
					b.started = true;
					b.SendUnityMessage("Start");
				}
			foreach (MonoBehaviour b in behaviours)
				if (b && b.enabled) b.SendUnityMessage("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (c.resumeFrame <= frame && c.resumeTime <= Time.time && !Step(c)) coroutines.Remove(c);
			foreach (KeyValuePair<Object, float> d in timedDestroys.ToArray())
				if (d.Value <= Time.time)
				{
					Object.Destroy(d.Key);
					timedDestroys.Remove(d);
				}
		}

		// Empties the scene, the requested levels, PlayerPrefs in memory and the clock.
		public static void Reset()
		{
			foreach (GameObject go in GameObject.scene.ToArray()) go.DestroyTree();
			coroutines.Clear();
			timedDestroys.Clear();
			Application.requestedLevels.Clear();
			Application.loadedLevelName = string.Empty;
			PlayerPrefs.Clear();
			Time.time = 0f;
			frame = 0;
		}

		// One step of a coroutine; false once it has ended or its object is gone.
		internal static bool Step(Coroutine c)
		{
			if (!c.owner || !c.routine.MoveNext()) return false;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeFrame = frame + 1;
			c.resumeTime = wait != null ? Time.time + wait.seconds : 0f;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static readonly float deltaTime = 0.02f;
	}

	public static class Input
	{
		public static Vector3 mousePosition;	// stand-in: settable
	}

	public static class Screen
	{
		public static int width = 1280;	// stand-in: settable
		public static int height = 720;	// stand-in: settable
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
