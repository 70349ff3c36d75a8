/*
 * Drives level-side behaviours on a level camera whose GameSettings the constructor sets to fixed
 * values. The tests cover axe rotation from keys, mouse and pad and the values fed to background
 * materials, the follow cameras and parallax, fades and level chaining, audio volumes, the pause
 * menu, the cutscenes, persistent speakers and a few small scripts. Objects are built in code and
 * given components directly, and the Host's frame clock and input stubs stand in for the engine
 * loop. Press and Cutscene are the shared helpers the later tests rely on.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The axe, cameras, volumes, pause menu, cutscenes and small behaviours (J30 to J36).</summary>
public class MiscTests : SceneTest
{
	readonly GameSettings settings;

	public MiscTests()
	{
		settings = LevelCamera();
		settings.SetAxeRotationSpeed(2);
		settings.SetInvertedControls(false);
		settings.SetMusicVolume(0.3f);
		settings.SetEffectsVolume(0.5f);
		settings.SetSavedGameIndex(1);
	}

	static void Press(string text)
	{
		// Last takes the most recent drawing of a button with this text, and the click lands just
		// inside its top-left corner. Two frames then run before anything is checked.
		Rect r = Host.Drawn.Last(d => d.Kind == "Button" && d.Text == text).Rect;
		Host.Click(r.x + 1, r.y + 1);
		Host.Frame();
		Host.Frame();
	}

	[Fact]
	public void J30_AxeTurnsBySettingsMouseAndStickAndFeedsTheBackgrounds()
	{
		GameObject axe = new GameObject("Axe");
		RotateAxe rotate = axe.AddComponent<RotateAxe>();
		Material background = Mat("background");
		rotate.backgroundList = new[] { background };
		GameObject copy = new GameObject("Copy");
		copy.AddComponent<CopyRotation>().axe = axe.transform;
		GameObject particles = new GameObject("Particles");
		particles.transform.localScale = new Vector3(2, 5, 2);
		particles.AddComponent<ResizeAxeParticles>();
		Host.Frame();
		// The particle scale's y becomes 1 whatever it started at, while x and z are kept.
		Assert.Equal(new Vector3(2, 1, 2), particles.transform.localScale);
		Host.SetAxis("AxeHorizontal", 1);
		Host.Frame();
		// With speed setting 2 and the axis at 1, one frame turns the axe to 350 degrees, and the
		// copy follows it.
		Assert.Equal(350f, axe.transform.rotation.eulerAngles.z, 2);
		Assert.Equal(350f, copy.transform.rotation.eulerAngles.z, 2);
		Vector4 position = background.GetVector("_AxePosition");
		Assert.Equal(0.5f, position.x, 4);
		Assert.Equal(0.5f, position.y, 4);
		// The expected x is the cosine of the axe's up direction, which sits at 80 degrees after
		// the turn to 350, scaled by 960.
		Assert.Equal(Mathf.Cos(80 * Mathf.Deg2Rad) * 960, background.GetVector("_AxeDirectionMag").x, 1);
		// With inversion on, the same held axis turns the axe back to straight up. With time
		// stopped, it stays put.
		settings.SetInvertedControls(true);
		Host.Frame();
		Assert.Equal(Vector3.up, axe.transform.up);
		Time.timeScale = 0;
		Host.Frame();
		Assert.Equal(Vector3.up, axe.transform.up);
		Time.timeScale = 1;

		Vector3 turned = Quaternion.Euler(0, 270, 90) * Vector3.up;
		GameObject mouse = new GameObject("Mouse axe");
		mouse.AddComponent<mouseAxe>();
		// A drag from (580,300) to (480,400) gives the turned facing.
		Host.MoveMouse(580, 300);
		Host.MouseButton(0, true);
		Host.Frame();
		Host.MoveMouse(480, 400);
		Host.Frame();
		Assert.Equal(turned, mouse.transform.up);
		Host.MouseButton(0, false);
		Host.Frame();
		// A drag held where it began turns nothing, though the dot product rounds above 1.
		Host.MoveMouse(481, 304);
		Host.MouseButton(0, true);
		Host.Frame();
		Host.Frame();
		Assert.Equal(turned, mouse.transform.up);
		Host.MouseButton(0, false);

		GameObject pad = new GameObject("Pad axe");
		pad.AddComponent<XBox360_Axe>();
		// The pad axe ends at the same facing. A later push along the same direction with a small
		// vertical drift leaves it unchanged.
		Host.SetAxis("360_RightStickVertical", 1);
		Host.Frame();
		Host.SetAxis("360_RightStickVertical", 0);
		Host.SetAxis("360_RightStickHorizontal", 1);
		Host.Frame();
		Assert.Equal(turned, pad.transform.up);
		Host.SetAxis("360_RightStickHorizontal", 0);
		Host.Frame();
		Host.SetAxis("360_RightStickHorizontal", 1);
		Host.SetAxis("360_RightStickVertical", 0.02f);
		Host.Frame();
		Host.Frame();
		Assert.Equal(turned, pad.transform.up);
	}

	[Fact]
	public void J31_CamerasFollowClampZoomOutAndFadeToTheNextLevel()
	{
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(10, 5, 0);
		GameObject first = new GameObject("Follow");
		first.transform.position = new Vector3(0, 0, -10);
		first.AddComponent<CameraFollow2D>().target = target.transform;
		GameObject second = new GameObject("Follow cam");
		second.transform.position = new Vector3(0, 0, -10);
		FollowCam2D follow = second.AddComponent<FollowCam2D>();
		follow.target = target.transform;
		follow.topRightCorner = new Vector2(5, 5);
		GameObject background = new GameObject("Background");
		background.transform.position = new Vector3(3, 1, 2);
		background.AddComponent<ParallaxeAuto>();
		Host.Frame();
		// The camera moves a quarter of the way toward the target raised by 2 in y: 7 × 0.25 =
		// 1.75.
		Assert.Equal(new Vector3(2.5f, 1.75f, -10), first.transform.position);
		// Holding left control zooms out to z −50. The second camera is clamped at its top-right
		// corner (5,5) while the first reaches the raised target.
		Host.Press(KeyCode.LeftControl);
		Host.Run(2f);
		Assert.Equal(new Vector3(10, 7, -50), first.transform.position);
		Assert.Equal(new Vector3(5, 5, -50), second.transform.position);
		Camera.mainCamera.transform.position += new Vector3(10, 0, 0);
		Host.Frame();
		// Moving the main camera 10 in x shifts the background by −5.
		Assert.Equal(new Vector3(-2, 1, 2), background.transform.position);

		CameraFadeScreen fade = Camera.mainCamera.GetComponent<CameraFadeScreen>();
		// The fade overlay is the single drawn label. It is already under half opaque here and
		// nearly clear 1.1 seconds later.
		Texture2D overlay = (Texture2D)Host.Drawn.Single(r => r.Kind == "Label").Image;
		Assert.True(overlay.GetPixel(0, 0).a < 0.5f);
		Host.Run(1.1f);
		Assert.True(overlay.GetPixel(0, 0).a < 0.001f);
		// Each load rebuilds a level camera, so a CameraFadeScreen exists for the next step.
		Host.SetLevels(7, Program.Levels);
		Host.SceneBuilder = level => LevelCamera();
		fade.StartFadeToNextLevel(Color.black, 1);
		// A one-second fade from level 7 has not loaded at 0.9 seconds but has by 1.1, reaching
		// level 8.
		Host.Run(0.9f);
		Assert.Equal(7, Application.loadedLevel);
		Host.Run(0.2f);
		Assert.Equal(8, Application.loadedLevel);
		// With no duration, once the scene has opened, the last level goes on to the first at once.
		Host.Run(3.1f);
		// Level 8 is the last here, so a zero-length fade wraps to level 0 on the next frame.
		Camera.mainCamera.GetComponent<CameraFadeScreen>().StartFadeToNextLevel(Color.black, 0);
		Host.Frame();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void J32_SourcesTakeTheMusicAndEffectsVolumes()
	{
		GameObject music = new GameObject("Music");
		AudioSource musicSource = music.AddComponent<AudioSource>();
		music.AddComponent<AudioMusique>();
		GameObject effect = new GameObject("Effect");
		AudioSource effectSource = effect.AddComponent<AudioSource>();
		effectSource.volume = 0.8f;
		effect.AddComponent<AudioFX>();
		Host.Frame();
		Assert.Equal(0.3f, musicSource.volume);
		// The music source takes the music volume of 0.3. The effect source keeps its own 0.8 as a
		// base: 0.8 × 0.5 = 0.4, then 0.8 × 0.25 = 0.2.
		Assert.Equal(0.4f, effectSource.volume, 4);
		settings.SetEffectsVolume(0.25f);
		Host.Frame();
		Assert.Equal(0.2f, effectSource.volume, 4);
	}

	[Fact]
	public void J33_PauseStopsTimeMutesEffectsAndResumesWithTheOptions()
	{
		settings.gameObject.AddComponent<PauseMenu>();
		Host.Frame();
		Tap(KeyCode.Escape);
		// Pausing stops time and sets the effects volume to 0, with focus on continuer.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, settings.GetEffectsVolume());
		Assert.Equal("continuer", Host.Focused);
		Tap(KeyCode.DownArrow);
		Tap(KeyCode.Return);
		Assert.Equal("inverser", Host.Focused);
		Tap(KeyCode.Return);
		Assert.True(settings.GetInvertedControls());
		// Each D-pad axis held for 0.1 seconds steps once: down moves to the music entry, and
		// right raises it from 0.3 to 0.35.
		Host.SetAxis("360_VerticalDPad", -1);
		Host.Run(0.1f);
		Host.SetAxis("360_VerticalDPad", 0);
		Host.Frame();
		Host.SetAxis("360_HorizontalDPad", 1);
		Host.Run(0.1f);
		Host.SetAxis("360_HorizontalDPad", 0);
		Host.Frame();
		Assert.Equal(0.35f, settings.GetMusicVolume(), 4);
		Tap(KeyCode.DownArrow);
		Tap(KeyCode.RightArrow);
		// While paused, the stored effects volume stays 0 after a step. Axe speed is already at
		// its maximum of 2.
		Assert.Equal(0f, settings.GetEffectsVolume());
		Tap(KeyCode.DownArrow);
		Tap(KeyCode.RightArrow);
		Assert.Equal(2f, settings.GetAxeRotationSpeed());
		Tap(KeyCode.DownArrow);
		Tap(KeyCode.Return);
		Assert.Equal("continuer", Host.Focused);
		Tap(KeyCode.Return);
		// Resuming restores effects with the step applied: 0.5 + 0.05 = 0.55.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.55f, settings.GetEffectsVolume(), 4);
		// Enter was let go while unpaused: the next pause still takes the first Enter.
		Host.Press("360_StartButton");
		Host.Frame();
		Host.Release("360_StartButton");
		Tap(KeyCode.Return);
		Assert.Equal(1f, Time.timeScale);

		Tap(KeyCode.P);
		Press("Support us !\nLike our facebook page !");
		Assert.Contains("OpenURL: https://www.facebook.com/ExampleGamePage", Host.Logs);
		// Quit also restores time and effects, then loads level 0 after about a second.
		Press("Quit");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.55f, settings.GetEffectsVolume(), 4);
		Host.Run(1.1f);
		Assert.Equal(0, Application.loadedLevel);
	}

	GameObject Cutscene<T>(params Vector3[] path) where T : Component, new()
	{
		// Each path point becomes a transform. T must have a field named cameraPath that takes
		// them, or GetField returns null and SetValue throws. One frame runs before the settings'
		// game object is returned as the camera.
		Transform[] points = path.Select(p => { GameObject g = new GameObject("Point"); g.transform.position = p; return g.transform; }).ToArray();
		typeof(T).GetField("cameraPath").SetValue(settings.gameObject.AddComponent<T>(), points);
		Host.Frame();
		return settings.gameObject;
	}

	[Fact]
	public void J34_IntroMovesAlongItsPathThenFadesToTheNextLevel()
	{
		GameObject camera = Cutscene<IntroCinematique>(new Vector3(10, 0, -10), new Vector3(20, 0, -10));
		camera.GetComponent<IntroCinematique>().StartCutscene();
		Host.Run(5f);
		// After five seconds the camera sits on the first point, and each NEXT advances it. A NEXT
		// on the last point loads level 3.
		Assert.Equal(10f, camera.transform.position.x, 1);
		Press("NEXT");
		Host.Run(5f);
		Assert.Equal(20f, camera.transform.position.x, 1);
		Press("NEXT");
		Host.Run(2.1f);
		Assert.Equal(3, Application.loadedLevel);
	}

	void WriteBonuses(int found)
	{
		// Writes save1 with seven bonus entries whose paper is false and whose artwork is true
		// only for the first `found`. With found = 6, bonus7 alone lacks artwork.
		string bonuses = string.Join("", Enumerable.Range(1, 7).Select(i => "<bonus" + i + "><paper>false</paper><artwork>" + (i <= found ? "true" : "false") + "</artwork></bonus" + i + ">"));
		File.WriteAllText(BonusFile, "<bonus><save1>" + bonuses + "</save1></bonus>");
	}

	[Fact]
	public void J34_OutroOffersTheBonusLevelOnlyWhenEveryBonusIsFound()
	{
		WriteBonuses(6);
		Cutscene<OuttroCinematique>(new Vector3(10, 0, -10));
		Press("NEXT");
		// One artwork missing hides the secret level choice. Focus starts on recommencer, and the
		// bonus search loads level 5.
		Assert.False(Shows("Go to the secret level!"));
		Assert.Equal("recommencer", Host.Focused);
		Press("Find missing Bonus");
		Host.Run(2.1f);
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void OutroSecretLevelWhenAllBonusesAreFound()
	{
		WriteBonuses(7);
		Cutscene<OuttroCinematique>(new Vector3(10, 0, -10));
		Press("NEXT");
		// All seven found puts focus on bonusLevel, which loads level 8.
		Assert.Equal("bonusLevel", Host.Focused);
		Tap(KeyCode.Return);
		Host.Run(2.1f);
		Assert.Equal(8, Application.loadedLevel);
	}

	[Fact]
	public void J34_FelicitationsStepsItsPathThenLoadsTheNextLevel()
	{
		GameObject camera = Cutscene<FelicitationsCinematique>(new Vector3(10, 0, -10), new Vector3(20, 0, -10), new Vector3(30, 0, -10));
		camera.GetComponent<FelicitationsCinematique>().StartCutscene();
		Host.Run(5f);
		Assert.Equal(10f, camera.transform.position.x, 1);
		// After one button press and one Return, the camera reaches the third point, and the next
		// Return loads level 3.
		Press("Back to Menu");
		Tap(KeyCode.Return);
		Host.Run(5f);
		Assert.Equal(30f, camera.transform.position.x, 1);
		Tap(KeyCode.Return);
		Host.Run(2.1f);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void J35_SpeakersSurviveLoadsAndGoUnderTheMusicalAxe()
	{
		GameObject magic = new GameObject("Magic speaker");
		magic.tag = "HautParleurMagique";
		magic.AddComponent<PersistanceObjet>();
		GameObject techno = new GameObject("Techno speaker");
		techno.tag = "HautParleurTechno";
		techno.AddComponent<PersistanceObjet>();
		GameObject axe = null, other = null;
		Host.SceneBuilder = level =>
		{
			if (level != 3) return;
			axe = new GameObject("Axe");
			axe.tag = "AxeMusical";
			other = new GameObject("Other speaker");
			other.tag = "HautParleurMagique";
			other.AddComponent<PersistanceObjet>();
		};
		// The speakers created before the load survive it, while the old camera's settings object
		// is destroyed.
		Application.LoadLevel(3);
		Host.Frame();
		Host.Frame();
		Assert.False(settings);
		// The new scene's speaker with an existing tag is deactivated. The surviving ones go under
		// the tagged axe, the magic speaker at +25 y and the techno speaker at −25 y.
		Assert.False(other.activeSelf);
		Assert.True(magic.activeSelf);
		Assert.Equal(axe.transform, magic.transform.parent);
		Assert.Equal(new Vector3(0, 25, 5), magic.transform.localPosition);
		Assert.Equal(new Vector3(0, -25, 5), techno.transform.localPosition);
		// Eject takes the speaker out from under the axe, and the next load then destroys both
		// speakers.
		magic.GetComponent<PersistanceObjet>().Eject();
		Assert.Null(magic.transform.parent);
		Application.LoadLevel(4);
		Host.Frame();
		Host.Frame();
		Assert.False(magic);
		Assert.False(techno);
	}

	[Fact]
	public void J36_FloatSwapModelTestMenuAndSettingsAcrossLoads()
	{
		GameObject bubble = new GameObject("Bubble");
		bubble.transform.position = new Vector3(0, 1, 0);
		bubble.AddComponent<DialogueFlotte>();
		GameObject holder = new GameObject("Holder");
		ChangeModel change = holder.AddComponent<ChangeModel>();
		change.model1 = Host.Asset("Model one");
		change.model2 = Host.Asset("Model two");
		new GameObject("Test menu").AddComponent<NewBehaviourScript>();
		Host.Frame();
		// The holder starts with model two and holds model one about five seconds later.
		Assert.Equal("Model two(Clone)", GameObject.FindGameObjectsWithTag("Untagged").Single(g => g.transform.parent == holder.transform).name);
		Tap(KeyCode.DownArrow);
		Assert.Equal("Play", Host.Focused);
		Tap(KeyCode.Return);
		Assert.Contains("Le play", Host.Logs);
		Host.Run(1.19f);
		// The bubble has risen by about 0.1 after 1.19 seconds.
		Assert.Equal(1.1f, bubble.transform.position.y, 2);
		Host.Run(4f);
		Assert.Equal("Model one(Clone)", GameObject.FindGameObjectsWithTag("Untagged").Single(g => g.transform.parent == holder.transform).name);

		settings.SetPlayerName("Zoe");
		Host.SceneBuilder = level => LevelCamera();
		Application.LoadLevel(5);
		Host.Frame();
		// The player name set in this scene is read back from the new scene's GameSettings.
		Assert.Equal("Zoe", Camera.mainCamera.GetComponent<GameSettings>().GetPlayerName());
	}
}
