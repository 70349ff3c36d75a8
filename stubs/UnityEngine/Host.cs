// Stand-in for the Unity engine: the host's side. A host (the example, a test) builds a scene, feeds input,
// runs frames and reads what the game drew, printed and played through these calls; the scripts never call them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Runs after a level load has emptied the scene, to build the new level.</summary>
		public static Action<int> SceneBuilder;

		/// <summary>Empties the scene and resets time, input, prefs, GUI, levels and the log.</summary>
		public static void Reset()
		{
			Runtime.Reset();
			Time.exactTime = 0;
			Time.fixedAccumulator = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			Input.Reset();
			PlayerPrefs.store.Clear();
			GUI.Reset();
			Debug.lines.Clear();
			AudioSource.clipsAtPoint.Clear();
			Application.levelNames = new List<string>();
			Application.loadedLevel = 0;
			Application.folder = null;
			SceneBuilder = null;
		}

		/// <summary>The scene list, by build index, and the level now loaded.</summary>
		public static void SetLevels(int loaded, params string[] names)
		{
			Application.levelNames = new List<string>(names);
			Application.loadedLevel = loaded;
		}

		public static string DataPath { get { return Application.dataPath; } set { Application.folder = value; } }

		/// <summary>A GameObject kept out of the running scene, as a prefab is.</summary>
		public static GameObject Asset(string name)
		{
			GameObject go = new GameObject(name);
			Runtime.objects.Remove(go);
			go.inScene = false;
			return go;
		}

		public static void Frame(float deltaTime = 0.02f) { Runtime.Frame(deltaTime); }

		/// <summary>Runs frames of deltaTime until that much real time has passed.</summary>
		public static void Run(float seconds, float deltaTime = 0.02f)
		{
			for (int i = (int)Math.Ceiling(seconds / deltaTime - 1e-4); i > 0; i--) Runtime.Frame(deltaTime);
		}

		public static void Press(KeyCode key) { Input.Set("key:" + key, true); }
		public static void Release(KeyCode key) { Input.Set("key:" + key, false); }
		public static void Press(string button) { Input.Set(button, true); }
		public static void Release(string button) { Input.Set(button, false); }
		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
		public static void Type(string text) { Input.typed += text; }
		/// <summary>Mouse position in screen pixels, y up, as Input.mousePosition gives it.</summary>
		public static void MoveMouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
		public static void MouseButton(int button, bool pressed) { Input.Set("mouse:" + button, pressed); }
		/// <summary>A click at a point of the GUI (pixels from the top left), answered in the next frame's OnGUI pass.</summary>
		public static void Click(float x, float y) { GUI.click = new Vector2(x, y); }

		/// <summary>What the last OnGUI pass drew.</summary>
		public static List<GUIRecord> Drawn { get { return GUI.drawn; } }
		public static string Focused { get { return GUI.focused; } }
		/// <summary>Every line the game printed since the last Reset.</summary>
		public static List<string> Logs { get { return Debug.lines; } }
		public static List<AudioClip> OneShots(AudioSource source) { return source.oneShots; }
		public static List<AudioClip> ClipsAtPoint { get { return AudioSource.clipsAtPoint; } }
		public static string PlayerPref(string key) { return PlayerPrefs.GetString(key, null); }

		/// <summary>The contact the engine hands to OnCollisionEnter/Stay/Exit for the other collider.</summary>
		public static Collision Contact(Collider other, Vector3 point, Vector3 normal)
		{
			return new Collision { collider = other, contacts = new[] { new ContactPoint { point = point, normal = normal } } };
		}
	}
}
