/*
 * Checks how the level and bonus savers write the two XML files and the matching player prefs, for
 * save slot 2 and a player named Bob as the constructor sets them. Node reloads the file on every
 * call, so each assert reads the latest write. The level tests run LevelSave either through one
 * Host frame or through WriteToXml called directly. The bonus tests call BonusSave themselves or
 * go through the portal components, then run the host clock until the next level loads.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>The saves in bchbzk.xml and milsabor.xml (J10 to J12).</summary>
public class SaveTests : SceneTest
{
	/// <summary>
	/// Kept as a field so a test can switch to another slot partway through, as the append test
	/// does with slot 3.
	/// </summary>
	readonly GameSettings settings;

	public SaveTests()
	{
		// LevelCamera builds the main camera, and its GameSettings holds the slot and name that
		// every saver here writes under.
		settings = LevelCamera();
		settings.SetSavedGameIndex(2);
		settings.SetPlayerName("Bob");
	}

	/// <summary>
	/// A fresh XmlDocument is loaded on each call, so checks made after a second write see the new
	/// contents. SelectSingleNode returns null when nothing matches, which the absent-node asserts
	/// rely on.
	/// </summary>
	XmlNode Node(string file, string path)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(file);
		return doc.SelectSingleNode(path);
	}

	[Fact]
	public void J10_LevelSaveWritesTheSlotWithOnlyTheCurrentLevel()
	{
		// Level index 4 is expected to show up as level0_seq3 in the XML and as N0S3 in the Level2
		// pref, while level0_seq1 reads false.
		Host.SetLevels(4, Program.Levels);
		new GameObject("Saver").AddComponent<LevelSave>();
		// No explicit write call is made; the file is expected to be written within this one
		// frame.
		Host.Frame();
		Assert.Equal("Bob", Node(SaveFile, "/save/save2/name").InnerText);
		Assert.Equal("true", Node(SaveFile, "/save/save2/unlockedLevels/level0_seq3").InnerText);
		Assert.Equal("false", Node(SaveFile, "/save/save2/unlockedLevels/level0_seq1").InnerText);
		Assert.Equal("Bob", Host.PlayerPref("Name2"));
		Assert.Equal("N0S3", Host.PlayerPref("Level2"));
	}

	[Fact]
	public void LevelSaveReplacesTheSlotsContentAndAppendsANewSlot()
	{
		// Seeds slot 2 with an old name, a stray element and level0_seq1 set true, so the asserts
		// show that the slot is rebuilt rather than merged.
		File.WriteAllText(SaveFile, "<save><save2><name>Old</name><extra/><unlockedLevels><level0_seq1>true</level0_seq1></unlockedLevels></save2></save>");
		Host.SetLevels(6, Program.Levels);
		LevelSave save = new GameObject("Saver").AddComponent<LevelSave>();
		save.WriteToXml();
		Assert.Null(Node(SaveFile, "/save/save2/extra"));
		Assert.Equal("Bob", Node(SaveFile, "/save/save2/name").InnerText);
		Assert.Equal("false", Node(SaveFile, "/save/save2/unlockedLevels/level0_seq1").InnerText);
		Assert.Equal("true", Node(SaveFile, "/save/save2/unlockedLevels/level1_seq2").InnerText);
		// Slot 3 is not in the file yet, so this write must add it as the root's last child and
		// leave slot 2 in place.
		settings.SetSavedGameIndex(3);
		save.WriteToXml();
		Assert.Equal("save3", Node(SaveFile, "/save").LastChild.Name);
		Assert.NotNull(Node(SaveFile, "/save/save2"));
	}

	[Fact]
	public void J11_BonusSaveMakesTheSlotBlockThenSetsPaperOrArtwork()
	{
		// On an empty file, one call for bonus 5 is expected to create seven bonus elements in
		// slot 2, with paper true and artwork false on bonus 5.
		BonusSave save = new GameObject("Portal").AddComponent<BonusSave>();
		save.SaveBonus(5, true);
		Assert.Equal(7, Node(BonusFile, "/bonus/save2").SelectNodes("*[starts-with(name(), 'bonus')]").Count);
		Assert.Equal("true", Node(BonusFile, "/bonus/save2/bonus5/paper").InnerText);
		Assert.Equal("false", Node(BonusFile, "/bonus/save2/bonus5/artwork").InnerText);
		Assert.Equal("false", Host.PlayerPref("G2B4M"));
		Assert.Equal("true", Host.PlayerPref("G2B5M"));
		// The second call, with false, sets artwork on the same bonus while paper stays true, so
		// the two flags add up rather than replace each other.
		save.SaveBonus(5, false);
		Assert.Equal("true", Node(BonusFile, "/bonus/save2/bonus5/paper").InnerText);
		Assert.Equal("true", Node(BonusFile, "/bonus/save2/bonus5/artwork").InnerText);
		Assert.Equal("true", Host.PlayerPref("G2B5T"));
		save.SaveToPlayerPrefs(6, false);
		Assert.Equal("true", Host.PlayerPref("G2B6T"));
	}

	[Fact]
	public void J12_PortalSavesBonusesEjectsSpeakersAndLoadsTheNextLevelOnce()
	{
		// The speakers hang under an axe tagged AxeMusical. The portal is expected to detach them,
		// and after the load they must sit under the new scene's axe.
		GameObject axe = new GameObject("Axe Musical");
		axe.tag = "AxeMusical";
		GameObject magic = Speaker("HautParleurMagique", axe);
		GameObject techno = Speaker("HautParleurTechno", axe);
		GameObject portal = Box("Portal", new Vector3(10, 1, 0), Vector3.one, "ExitPortal");
		PortalToNextLevel exit = portal.AddComponent<PortalToNextLevel>();
		exit.nextLevelIndex = 5;
		PortalBonusManager bonuses = portal.AddComponent<PortalBonusManager>();
		portal.AddComponent<BonusSave>();
		GameObject player = Player(Vector3.zero);
		Host.Frame();
		bonuses.AddBonus(3, true);
		bonuses.AddBonus(4, false);
		// The enter message is sent twice to check that a repeat entry adds no extra writes.
		// Control is expected to be taken from the player.
		portal.SendMessage("OnTriggerEnter", player.collider);
		portal.SendMessage("OnTriggerEnter", player.collider);
		Assert.False(player.GetComponent<PlatformerControllerMOD>().HasControl());
		Assert.Equal("true", Node(BonusFile, "/bonus/save2/bonus3/paper").InnerText);
		Assert.Equal("true", Node(BonusFile, "/bonus/save2/bonus4/artwork").InnerText);
		// One write a bonus, however often the player enters.
		Assert.Equal(2, Host.Logs.FindAll(l => l.StartsWith("Application Path")).Count);
		Assert.Null(magic.transform.parent);
		Assert.Null(techno.transform.parent);
		GameObject nextAxe = null;
		// The builder creates a new tagged axe, which both speakers are expected to join once
		// level 5 loads.
		Host.SceneBuilder = level => { nextAxe = new GameObject("Next Axe"); nextAxe.tag = "AxeMusical"; };
		// At 1.9 s the loaded level is still 2, the index the base class sets; by 2.1 s it is 5,
		// so the load falls between those times.
		Host.Run(1.9f);
		Assert.Equal(2, Application.loadedLevel);
		Host.Run(0.2f);
		Assert.Equal(5, Application.loadedLevel);
		// Unity's bool conversion reads false for a destroyed object, so this checks that the
		// player did not survive the load.
		Assert.False(player);
		Assert.Equal(nextAxe.transform, magic.transform.parent);
		Assert.Equal(nextAxe.transform, techno.transform.parent);
	}

	/// <summary>
	/// Uses the tag as both name and tag, adds PersistanceObjet and parents the speaker to the
	/// given axe.
	/// </summary>
	static GameObject Speaker(string tag, GameObject axe)
	{
		GameObject speaker = new GameObject(tag);
		speaker.tag = tag;
		speaker.AddComponent<PersistanceObjet>();
		speaker.transform.parent = axe.transform;
		return speaker;
	}
}
