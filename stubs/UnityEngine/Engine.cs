// Stand-in for the game engine's static services (Unity 4 era API): time, random numbers, saved
// preferences, the application, the screen and input. The engine can't be had here; Host sets
// what a device would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
public static class Time {
	public static float deltaTime { get; internal set; }
}

public static class Random {
	static System.Random random = new System.Random();
	// max excluded
	public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
}

// Kept in a file in the save folder, so the next start finds them.
public static class PlayerPrefs {
	static Dictionary<string, int> prefs;
	static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
	internal static void Reload() { prefs = null; }

	static Dictionary<string, int> Prefs {
		get {
			if (prefs == null) {
				prefs = new Dictionary<string, int>();
				if (System.IO.File.Exists(File))
					foreach (string line in System.IO.File.ReadAllLines(File)) {
						int cut = line.LastIndexOf('=');
						prefs[line.Substring(0, cut)] = int.Parse(line.Substring(cut + 1));
					}
			}
			return prefs;
		}
	}

	public static int GetInt(string key) { return Prefs.TryGetValue(key, out int v) ? v : 0; }

	/// <summary>
	/// Rewrites the whole file on every call, unlike Unity, which writes preferences to disk on
	/// PlayerPrefs.Save or on quit.
	/// </summary>
	public static void SetInt(string key, int value) {
		Prefs[key] = value;
		Directory.CreateDirectory(Application.persistentDataPath);
		System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "=" + p.Value));
	}
}

public static class Application {
	public static string dataPath { get; internal set; } = "Data";
	public static string persistentDataPath { get; internal set; } = "Save";

	// From the machine's language setting, such as LANG=de_DE.UTF-8.
	public static SystemLanguage systemLanguage {
		get {
			string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
			string[] codes = { "en", "nl", "zh", "ja", "fr", "de", "it", "da", "ko", "pt", "ru", "es", "sv" };
			int i = Array.IndexOf(codes, lang.Length >= 2 ? lang.Substring(0, 2).ToLowerInvariant() : "");
			return i < 0 ? SystemLanguage.Unknown : (SystemLanguage)i;
		}
	}

	public static void Quit() {
		foreach (GameObject g in Host.objects.ToArray())
			g.SendMessage("OnApplicationQuit", Host.NoValue, SendMessageOptions.DontRequireReceiver);
		Host.quit = true;
	}
}

public static class Screen {
	/// <summary>
	/// Fixed at 1024 by 768 in this stub, where Unity reports the actual display.
	/// </summary>
	public static int width = 1024;
	public static int height = 768;
}

public static class Input {
	internal static bool down, held, up;
	internal static List<Touch> touchList = new List<Touch>();
	internal static List<KeyCode> keys = new List<KeyCode>();
	public static Vector3 mousePosition { get; internal set; }
	/// <summary>
	/// Only button 0 is ever down in this stub. Unity also reports buttons 1 and 2.
	/// </summary>
	public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
	public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	public static bool GetMouseButton(int button) { return button == 0 && held; }
	public static int touchCount { get { return touchList.Count; } }
	public static Touch GetTouch(int index) { return touchList[index]; }
	public static Touch[] touches { get { return touchList.ToArray(); } }
	public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}
}
