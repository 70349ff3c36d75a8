// The start: Unity would load scene 0, the main menu, and run it frame after frame. This plays the
// host's part for that scene on the engine stand-in, reading one command a line from standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>The game's scenes by build index; only the menu is built here.</summary>
	public static readonly string[] Levels = { "Menu", "Intro", "N0S1", "N0S2", "N0S3", "N1S1", "N1S2", "Outro", "N3" };

	/// <summary>The menu scene's camera as MainMenu expects it, with blank placeholders for its art and sounds.</summary>
	public static GameObject BuildMenu()
	{
		// Tagged MainCamera so that Camera.mainCamera, which only looks at objects with that tag
		// and an enabled Camera, finds this one.
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		GameSettings settings = camera.AddComponent<GameSettings>();
		camera.AddComponent<CameraFadeScreen>();
		camera.AddComponent<LevelLoad>();
		MainMenu menu = camera.AddComponent<MainMenu>();
		menu.newSkin = Blank<GUISkin>("newSkin");
		menu.newSkinCadre = Blank<GUISkin>("newSkinCadre");
		menu.newSkinPrecedent = Blank<GUISkin>("newSkinPrecedent");
		menu.newSkinSuivant = Blank<GUISkin>("newSkinSuivant");
		menu.newSkinFermer = Blank<GUISkin>("newSkinFermer");
		menu.goSound = Blank<AudioClip>("goSound");
		menu.backSound = Blank<AudioClip>("backSound");
		menu.logoTexture = Texture("logo");
		menu.t_lang_fr = Texture("lang_fr");
		menu.t_lang_eng = Texture("lang_eng");
		menu.t_soundOn = Texture("soundOn");
		menu.t_soundOff = Texture("soundOff");
		menu.t_bonusMagOn = Texture("bonusMagOn");
		menu.t_bonusMagOff = Texture("bonusMagOff");
		menu.t_bonusTechOn = Texture("bonusTechOn");
		menu.t_bonusTechOff = Texture("bonusTechOff");
		// The array gets one texture per slot, 2 × GetBonusCount() + 1 of them. A count of 3 would
		// give seven, named bonus image 0 to bonus image 6.
		menu.bonusImagesArray = new Texture2D[2 * settings.GetBonusCount() + 1];
		for (int i = 0; i < menu.bonusImagesArray.Length; i++) menu.bonusImagesArray[i] = Texture("bonus image " + i);
		GameObject plane = new GameObject("Splash Screen");
		plane.AddComponent<MeshRenderer>().material = Blank<Material>("logo material");
		menu.splashScreenPlane = plane;
		return camera;
	}

	/// <summary>
	/// Makes an empty asset of any engine type that has a parameterless constructor, and names it
	/// so each placeholder can be told apart.
	/// </summary>
	static T Blank<T>(string name) where T : UnityEngine.Object, new()
	{
		T asset = new T();
		asset.name = name;
		return asset;
	}

	static Texture2D Texture(string name)
	{
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}

	/// <summary>
	/// The key is pressed and released in separate frames. The scripts then see GetKeyDown in the
	/// first frame and GetKeyUp in the second, since each lasts one frame.
	/// </summary>
	static void Tap(KeyCode key)
	{
		Host.Press(key);
		Host.Frame();
		Host.Release(key);
		Host.Frame();
	}

	public static void Main(string[] args)
	{
		// Reset comes first because it clears the level list, the data folder and SceneBuilder, so
		// those are set after it.
		Host.Reset();
		Host.DataPath = args.Length > 0 ? args[0] : Environment.CurrentDirectory;
		Host.SetLevels(0, Levels);
		GameSettings settings = BuildMenu().GetComponent<GameSettings>();
		bool running = true;
		// The next level is never built. A load prints the player name and save slot from
		// GameSettings, then stops the command loop.
		Host.SceneBuilder = level =>
		{
			Console.WriteLine("Loading level " + level + " (" + Application.loadedLevelName + "), player \"" + settings.GetPlayerName() + "\", slot " + settings.GetSavedGameIndex());
			running = false;
		};
		Host.Frame();
		string line;
		while (running && (line = Console.ReadLine()) != null)
		{
			// Splits the command word from the rest, so "type Jo Ann" gives "type" and "Jo Ann",
			// with the inner space kept. An empty line gives the empty command.
			string[] words = line.Trim().Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : string.Empty;
			switch (words[0])
			{
				case "up": Tap(KeyCode.UpArrow); break;
				case "down": Tap(KeyCode.DownArrow); break;
				case "left": Tap(KeyCode.LeftArrow); break;
				case "right": Tap(KeyCode.RightArrow); break;
				case "enter": Tap(KeyCode.Return); break;
				case "back": Tap(KeyCode.Escape); break;
				case "type": Host.Type(rest); Host.Frame(); break;
				case "click":
					string[] xy = rest.Split(' ');
					// Invariant culture keeps the dot as the decimal mark, whatever the machine's
					// locale.
					Host.Click(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
					Host.Frame();
					break;
				// Runs ceil(seconds / 0.02) frames, so "wait 1" runs 50 frames.
				case "wait": Host.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
				// Skips the print below; the while condition then ends the loop.
				case "quit": running = false; continue;
				case "": continue;
				default: Console.WriteLine("Commands: up, down, left, right, enter, back, type TEXT, click X Y, wait SECONDS, quit"); continue;
			}
			// If a level load during the command's frames cleared running, nothing is printed.
			if (!running) break;
			// Prints the game time, then every control the last OnGUI pass drew.
			Console.WriteLine("--- t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "s");
			foreach (GUIRecord record in Host.Drawn) Console.WriteLine(record);
		}
	}
}
