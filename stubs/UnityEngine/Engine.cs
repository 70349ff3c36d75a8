// Stand-in for the Unity engine: time, input fed by the host, the application, preferences, the screen, the log and cameras.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double exactTime;
		internal static double fixedAccumulator;
		public static float time { get { return (float)exactTime; } }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>0 stops time, the fixed steps and WaitForSeconds.</summary>
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	/// <summary>
	/// Holds only these keys, numbered in declaration order from 0. Unity's KeyCode has many more,
	/// with values taken from key codes (Return is 13).
	/// </summary>
	public enum KeyCode
	{
		Return, Escape, Space, P, R,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		RightShift, LeftShift, LeftControl
	}

	/// <summary>Keys, buttons, axes and the mouse, as the host feeds them; a Down or Up lasts one frame.</summary>
	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string typed = string.Empty;

		public static Vector3 mousePosition { get; internal set; }
		public static string inputString { get { return typed; } }

		public static bool GetKey(KeyCode key) { return held.Contains("key:" + key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains("key:" + key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains("key:" + key); }
		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }
		public static bool GetMouseButton(int button) { return held.Contains("mouse:" + button); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		/// <summary>
		/// Same as GetAxis here. In Unity, GetAxis smooths keyboard input while GetAxisRaw does
		/// not.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

		internal static void Set(string control, bool pressed)
		{
			if (pressed && held.Add(control)) down.Add(control);
			if (!pressed && held.Remove(control)) up.Add(control);
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			typed = string.Empty;
		}

		internal static void Reset()
		{
			held.Clear();
			EndFrame();
			axes.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, LinuxPlayer }

	public static class Application
	{
		internal static List<string> levelNames = new List<string>();
		internal static string folder;

		/// <summary>The folder the host sets; the current folder by default.</summary>
		public static string dataPath { get { return folder ?? Environment.CurrentDirectory; } }
		/// <summary>A standalone player: the web-player branches are reached through their public methods.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return loadedLevel < levelNames.Count ? levelNames[loadedLevel] : string.Empty; } }
		public static int levelCount { get { return levelNames.Count; } }

		/// <summary>The load happens at the end of the frame.</summary>
		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= levelNames.Count) Debug.LogError("Level " + index + " couldn't be loaded");
			else Runtime.pendingLevel = index;
		}
		public static void LoadLevel(string name)
		{
			int index = levelNames.IndexOf(name);
			if (index < 0) Debug.LogError("Level '" + name + "' couldn't be loaded");
			else Runtime.pendingLevel = index;
		}

		/// <summary>There is no browser: the address is printed.</summary>
		public static void OpenURL(string url) { Debug.Print("OpenURL: " + url); }
		public static void ExternalEval(string script) { Debug.Print("ExternalEval: " + script); }
	}

	/// <summary>
	/// Holds only strings, kept in memory. Host.Reset clears them and nothing outlives the process,
	/// whereas Unity's PlayerPrefs persist between runs.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, string> store = new Dictionary<string, string>();
		public static string GetString(string key, string defaultValue) { return store.TryGetValue(key, out string v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static void SetString(string key, string value) { store[key] = value; }
		public static void DeleteKey(string key) { store.Remove(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 960 × 600 here; Unity reports the real window size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 600; } }
	}

	public static class Debug
	{
		internal static readonly List<string> lines = new List<string>();

		internal static void Print(string line)
		{
			lines.Add(line);
			Console.WriteLine(line);
		}

		public static void Log(object message) { Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Print("Warning: " + message); }
		public static void LogError(object message) { Print("Error: " + message); }
		public static void LogException(Exception exception) { Print("Exception: " + exception); }
		/// <summary>There is no renderer: nothing is drawn.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The enabled camera on the object tagged MainCamera.</summary>
		public static Camera mainCamera
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		/// <summary>A perspective projection looking along the camera's +z.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
			float halfWidth = halfHeight * pixelWidth / pixelHeight;
			return new Vector3(0.5f + 0.5f * p.x / halfWidth, 0.5f + 0.5f * p.y / halfHeight, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
	}
}
