/*
 * Drives the start menu end to end through the scripted Host. Each test builds a fresh menu camera
 * and resets the settings it checks. It then runs past the splash, feeds keys, pad axes, typed
 * text and clicks, and inspects what was drawn, which control has focus, the save, bonus and pref
 * data, and which level loaded. Slots and Slot write the save file that the slot pages and
 * LevelLoad read, so a test calls them before the menu or loader reads that file.
 */
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>The menu scene, built as the start builds it (J1 to J9).</summary>
public class MenuTests : SceneTest
{
	readonly GameObject camera;
	readonly GameSettings settings;

	/// <summary>
	/// The settings are forced to known values because later assertions compare exact volumes, axe
	/// speed, the inverted flag and the player name.
	/// </summary>
	public MenuTests()
	{
		Host.SetLevels(0, Program.Levels);
		camera = Program.BuildMenu();
		settings = camera.GetComponent<GameSettings>();
		settings.SetPlayerName(string.Empty);
		settings.SetMusicVolume(0.5f);
		settings.SetEffectsVolume(0.5f);
		settings.SetAxeRotationSpeed(1);
		settings.SetInvertedControls(false);
	}

	/// <summary>
	/// 5.1 seconds covers the three-second hold and two-second fade that J1 checks, plus a small
	/// margin.
	/// </summary>
	void PastSplash() { Host.Run(5.1f); }

	void Slots(string content)
	{
		// Overwrites any earlier save file, wrapping the given slot elements in one save root.
		File.WriteAllText(SaveFile, "<save>" + content + "</save>");
	}

	/// <summary>
	/// Builds one saveN element holding the name and six level flags, where only the flag equal to
	/// trueLevel is true. A trueLevel outside the list, such as "none", leaves every flag false.
	/// For example, Slot(1, "Ana", "level3") marks only level3 true.
	/// </summary>
	static string Slot(int i, string name, string trueLevel)
	{
		string levels = string.Join("", new[] { "level0_seq1", "level0_seq2", "level0_seq3", "level1_seq1", "level1_seq2", "level3" }
			.Select(l => "<" + l + ">" + (l == trueLevel ? "true" : "false") + "</" + l + ">"));
		return "<save" + i + "><name>" + name + "</name><unlockedLevels>" + levels + "</unlockedLevels></save" + i + ">";
	}

	[Fact]
	public void J1_SplashHoldsThreeSecondsFadesOverTwoThenShowsTheMainMenu()
	{
		MeshRenderer logo = ((MainMenu)camera.GetComponent(typeof(MainMenu))).splashScreenPlane.GetComponent<MeshRenderer>();
		// At three seconds the logo is still fully opaque and no menu button exists yet. One
		// second into the two-second fade its alpha is about half, and by 5.1 seconds the renderer
		// is off.
		Host.Run(3f);
		Assert.True(logo.enabled);
		Assert.Equal(1f, logo.material.color.a, 3);
		Assert.Null(Drawn("jouer"));
		Host.Run(1f);
		Assert.InRange(logo.material.color.a, 0.4f, 0.6f);
		Host.Run(1.1f);
		Assert.False(logo.enabled);
		// The five buttons are expected in this draw order, with focus on the first.
		Assert.Equal(new[] { "PLAY", "OPTIONS", "CREDITS", "Blog ATO2W\n(Pop-up)", "Facebook ATO2W\n(Pop-up)" },
			Host.Drawn.Where(r => r.Kind == "Button").Select(r => r.Text));
		Assert.Equal("jouer", Host.Focused);
	}

	[Fact]
	public void J2_ArrowsPadEnterEscapeAndClicksNavigate()
	{
		PastSplash();
		// Up from the first entry wraps to the last.
		Tap(KeyCode.UpArrow);
		Assert.Equal("facebook", Host.Focused);
		Tap(KeyCode.DownArrow);
		Assert.Equal("jouer", Host.Focused);
		// A held D-pad moves one step a press.
		Host.SetAxis("360_VerticalDPad", -1);
		Host.Run(0.2f);
		Host.SetAxis("360_VerticalDPad", 0);
		Host.Frame();
		Assert.Equal("options", Host.Focused);
		Tap(KeyCode.UpArrow);
		// Up returns focus to jouer, and Return opens the slot list. With no save file written,
		// every slot is a new game, so focus lands on newgame1.
		Tap(KeyCode.Return);
		Assert.Equal("newgame1", Host.Focused);
		Tap(KeyCode.Escape);
		Assert.Equal("jouer", Host.Focused);
		// The pad A button opens the slot list and B leaves it, each needing a press frame and a
		// release frame.
		Host.Press("360_AButton");
		Host.Frame();
		Host.Release("360_AButton");
		Host.Frame();
		Assert.NotNull(Drawn("newgame1"));
		Host.Press("360_BButton");
		Host.Frame();
		Host.Release("360_BButton");
		Host.Frame();
		ClickOn("options");
		Assert.NotNull(Drawn("musique"));
		ClickOn("retour");
		Assert.NotNull(Drawn("jouer"));
	}

	[Fact]
	public void J3_SlotsShowNameAndLevelOrNewGame()
	{
		Slots(Slot(1, "Ana", "level0_seq2") + Slot(2, "Bob", "level1_seq2"));
		PastSplash();
		Tap(KeyCode.Return);
		Assert.True(Shows("Ana"));
		// These display names are what the test expects for level0_seq2 and level1_seq2. The empty
		// third slot is the only one offering a new game.
		Assert.True(Shows("Tréfonds"));
		Assert.True(Shows("Bob"));
		Assert.True(Shows("Pontons"));
		Assert.Equal(new[] { "continue1", "continue2", "newgame3", "retour" }, Host.Drawn.Where(r => r.Kind == "Button").Select(r => r.Name));
		Assert.Single(Host.Drawn, r => r.Text == "New Game");
	}

	[Fact]
	public void J4_NewGameHandsNameAndSlotThenLoadsLevelOne()
	{
		PastSplash();
		Tap(KeyCode.Return);
		// Selects the second slot, which is a new game, and opens its name entry.
		Tap(KeyCode.DownArrow);
		Tap(KeyCode.Return);
		Host.Type("Anastasia");
		Host.Frame();
		Host.Type("\b");
		Host.Frame();
		Assert.Equal("Anastas", Drawn("nom").Text);
		// Confirming the name hands it over, with slot index 2 for the second slot.
		Tap(KeyCode.DownArrow);
		Tap(KeyCode.Return);
		Assert.Equal("Anastas", settings.GetPlayerName());
		Assert.Equal(2, settings.GetSavedGameIndex());
		// The level has not changed at 1.8 seconds but has by 2.1, so the load waits for a fade of
		// roughly two seconds.
		Host.Run(1.8f);
		Assert.Equal(0, Application.loadedLevel);
		Host.Run(0.3f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void J5_ContinueLoadsTheSavedLevelByNameAfterAFade()
	{
		Slots(Slot(1, "Ana", "level3"));
		PastSplash();
		Tap(KeyCode.Return);
		// The second Return opens slot 1's page with focus on continuer, and the third loads the
		// saved level by name.
		Tap(KeyCode.Return);
		Assert.Equal("continuer", Host.Focused);
		Tap(KeyCode.Return);
		Assert.Equal("Ana", settings.GetPlayerName());
		Host.Run(2.1f);
		Assert.Equal("N3", Application.loadedLevelName);
	}

	[Fact]
	public void J6_DeleteRemovesTheSlotFromBothFilesAndPrefs()
	{
		Slots(Slot(1, "Ana", "level0_seq1") + Slot(2, "Bob", "level0_seq1"));
		File.WriteAllText(BonusFile, "<bonus><save1><name>Ana</name></save1><save2><name>Bob</name></save2></bonus>");
		// The pref is set first so that deleting slot 1 can be seen to remove it.
		PlayerPrefs.SetString("G1B1M", "true");
		PastSplash();
		Tap(KeyCode.Return);
		ClickOn("continue1");
		ClickOn("effacer");
		Assert.Equal("New Game", Host.Drawn.Where(r => r.Kind == "Box").ElementAt(1).Text);
		Assert.True(Shows("Bob"));
		// save2 survives in the bonus file, so the delete removes one slot's element rather than
		// the whole file.
		Assert.DoesNotContain("<save1>", File.ReadAllText(SaveFile));
		Assert.DoesNotContain("<save1>", File.ReadAllText(BonusFile));
		Assert.Contains("<save2>", File.ReadAllText(BonusFile));
		Assert.Null(Host.PlayerPref("G1B1M"));
	}

	[Fact]
	public void J7_GalleryShowsUnlockedImagesAndThePopupWraps()
	{
		Slots(Slot(1, "Ana", "level0_seq1"));
		File.WriteAllText(BonusFile, "<bonus><save1><name>Ana</name><bonus1><paper>true</paper><artwork>false</artwork></bonus1>"
			+ "<bonus7><paper>false</paper><artwork>true</artwork></bonus7></save1></bonus>");
		PastSplash();
		Tap(KeyCode.Return);
		ClickOn("continue1");
		ClickOn("bonus");
		// bonus1 has paper true and artwork false, and bonus7 has artwork true, which selects the
		// On and Off images.
		Assert.Equal("bonusMagOn", Drawn("journal1").Image.name);
		Assert.Equal("bonusTechOff", Drawn("artwork1").Image.name);
		Assert.Equal("bonusTechOn", Drawn("artwork7").Image.name);
		ClickOn("journal1");
		Assert.Equal("bonus image 1", Host.Drawn.Single(r => r.Kind == "Texture").Image.name);
		// The counter wraps both ways over 14 positions. From 2 / 14, two previous steps reach 14
		// / 14, and one next step from there returns to 1 / 14. Image names and counter text are
		// checked separately.
		ClickOn("suivant");
		Assert.Equal("bonus image 0", Host.Drawn.Single(r => r.Kind == "Texture").Image.name);
		Assert.True(Shows("2 / 14"));
		ClickOn("precedent");
		ClickOn("precedent");
		Assert.True(Shows("14 / 14"));
		Assert.Equal("bonus image 14", Host.Drawn.Single(r => r.Kind == "Texture").Image.name);
		ClickOn("suivant");
		Assert.True(Shows("1 / 14"));
		ClickOn("fermer");
		Assert.Null(Drawn("suivant"));
	}

	[Fact]
	public void J8_OptionsStepClampAndReachGameSettings()
	{
		PastSplash();
		Tap(KeyCode.DownArrow);
		// Down and Return open options, and the first Return there toggles inverted controls.
		Tap(KeyCode.Return);
		Tap(KeyCode.Return);
		Assert.True(settings.GetInvertedControls());
		Tap(KeyCode.DownArrow);
		// Music steps by 0.05 from 0.5. Twelve left steps would go below zero and are clamped to
		// 0.
		Tap(KeyCode.RightArrow);
		Assert.Equal(0.55f, settings.GetMusicVolume(), 3);
		for (int i = 0; i < 12; i++) Tap(KeyCode.LeftArrow);
		Assert.Equal(0f, settings.GetMusicVolume());
		Tap(KeyCode.DownArrow);
		// Effects 0.5 plus 12 × 0.05 is 1.1, which is clamped to 1.
		for (int i = 0; i < 12; i++) Tap(KeyCode.RightArrow);
		Assert.Equal(1f, settings.GetEffectsVolume());
		Tap(KeyCode.DownArrow);
		// Axe speed steps by 0.1 with a lower bound of 0.1: 1 − 1.2 is clamped. Then 0.1 + 2.5 is
		// clamped to the upper bound of 2.
		for (int i = 0; i < 12; i++) Tap(KeyCode.LeftArrow);
		Assert.Equal(0.1f, settings.GetAxeRotationSpeed(), 3);
		for (int i = 0; i < 25; i++) Tap(KeyCode.RightArrow);
		Assert.Equal(2f, settings.GetAxeRotationSpeed(), 3);
		// A held D-pad steps once.
		Host.SetAxis("360_HorizontalDPad", -1);
		Host.Run(0.08f);
		Host.SetAxis("360_HorizontalDPad", 0);
		Host.Frame();
		Assert.Equal(1.9f, settings.GetAxeRotationSpeed(), 3);
		Rect music = Drawn("musique").Rect;
		// A click a quarter of the way across the music slider sets the volume to about 0.25.
		Host.Click(music.x + music.width * 0.25f, music.y + 1);
		Host.Frame();
		Assert.Equal(0.25f, settings.GetMusicVolume(), 2);
		Tap(KeyCode.Escape);
		Assert.NotNull(Drawn("jouer"));
	}

	[Fact]
	public void J9_CreditsPageAndLinks()
	{
		PastSplash();
		// Return leaves the credits page back to the main menu.
		ClickOn("credits");
		Assert.Contains(Host.Drawn, r => r.Text.Contains("Thank you for playing"));
		Tap(KeyCode.Return);
		Assert.NotNull(Drawn("jouer"));
		ClickOn("blog");
		ClickOn("facebook");
		// The link buttons are checked only through the OpenURL lines the Host logs.
		Assert.Contains("OpenURL: http://ato2w-blog.example/", Host.Logs);
		Assert.Contains("OpenURL: https://social.example/ATaleOfTwoWorlds", Host.Logs);
	}

	[Fact]
	public void LevelLoadFallsBackToN0S1AndDoesNothingWithoutAFile()
	{
		LevelLoad load = camera.GetComponent<LevelLoad>();
		// With no save file, the loader logs and loads nothing, even after the fade time.
		load.LoadSavedGame();
		Host.Run(2.1f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("File not found", Host.Logs);
		Slots(Slot(1, "Ana", "none"));
		settings.SetSavedGameIndex(1);
		// Every flag is false, so the loader falls back to N0S1.
		load.LoadFromXml();
		Host.Run(2.1f);
		Assert.Equal("N0S1", Application.loadedLevelName);
	}

	[Fact]
	public void LevelLoadFromPlayerPrefsOnTheWebPlayer()
	{
		// Index 3 is read from the pref key Level3. Without that key the loader logs an error.
		// Once the key is set, it loads that level name after the fade.
		settings.SetSavedGameIndex(3);
		LevelLoad load = camera.GetComponent<LevelLoad>();
		load.LoadFromPlayerPrefs();
		Assert.Contains("Error: Unknown level name", Host.Logs);
		PlayerPrefs.SetString("Level3", "N1S1");
		load.LoadFromPlayerPrefs();
		Host.Run(2.1f);
		Assert.Equal("N1S1", Application.loadedLevelName);
	}
}
