// Stand-in for Unity's static services (UnityEngine): Application, Time, Input, Screen, PlayerPrefs, GUI and GUIUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel;

		public static void LoadLevel(string name)
		{
			LoadLevel(Engine.Levels.FindIndex(level => level.name == name));
		}

		public static void LoadLevel(int index)
		{
			Engine.pending = index;
			if (!Engine.inFrame)
			{
				Engine.Load();
			}
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[url] " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("[quit]");
			Engine.Quit = true;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode
	{
		Escape
	}

	// The host holds keys (by KeyCode name) and buttons (by name) and sets the accelerometer reading.
	public static class Input
	{
		public static readonly HashSet<string> held = new HashSet<string>();
		public static Vector3 acceleration;

		public static bool GetButton(string buttonName)
		{
			return held.Contains(buttonName);
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key.ToString());
		}
	}

	public static class Screen
	{
		public static int width, height;
	}

	// Kept as key=value lines in playerprefs.txt in the working folder, so progress survives a restart.
	public static class PlayerPrefs
	{
		const string Path = "playerprefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = File.Exists(Path) ? File.ReadLines(Path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();
				}
				return prefs;
			}
		}

		public static int GetInt(string key)
		{
			int value;
			Prefs.TryGetValue(key, out value);
			return value;
		}

		/// <summary>
		/// Rewrites the file on every SetInt, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Prefs[key] = value;
			File.WriteAllLines(Path, Prefs.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			File.Delete(Path);
		}
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawTexture(Rect position, Texture image)
		{
			Engine.Draws.Add((image, position, matrix));
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			Vector3 one = new Vector3(1, 1, 1);
			GUI.matrix = Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, 0), Quaternion.Euler(0, 0, angle), one) * Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0), Quaternion.identity, one) * GUI.matrix;
		}
	}
}
