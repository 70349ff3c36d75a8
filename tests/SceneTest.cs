/*
 * Base for the scene tests. Each instance resets the Host, points its data path at a new temp
 * folder and starts at level index 2; Dispose resets again and deletes the folder, so no saves or
 * scene objects carry over to the next test. Parallel runs are turned off for the whole assembly
 * because Host is static and shared. The other helpers build common objects (a box, the camera
 * with GameSettings, a full player, a bonus pickup) or drive input through Host, and the builders
 * return the object so a test can tune it further.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, with a fresh data folder for the XML saves.</summary>
public abstract class SceneTest : IDisposable
{
	/// <summary>
	/// The GUID keeps each instance's folder apart. The field is set before the constructor body
	/// runs, so the folder name exists when the directory is created.
	/// </summary>
	protected readonly string Folder = Path.Combine(Path.GetTempPath(), "scene-test-" + Guid.NewGuid().ToString("N"));

	protected SceneTest()
	{
		// Reset runs first, so the data path and levels set below apply to a cleared host.
		Host.Reset();
		Directory.CreateDirectory(Folder);
		Host.DataPath = Folder;
		Host.SetLevels(2, Program.Levels);
	}

	public void Dispose()
	{
		Host.Reset();
		// The recursive delete also removes every save file a test wrote into the folder.
		Directory.Delete(Folder, true);
	}

	/// <summary>
	/// The level and bonus saves live under these fixed names in the test folder.
	/// </summary>
	protected string SaveFile { get { return Path.Combine(Folder, "bchbzk.xml"); } }
	protected string BonusFile { get { return Path.Combine(Folder, "milsabor.xml"); } }

	protected static void Tap(KeyCode key)
	{
		// A tap takes two frames, so the key is seen down in one frame and up in the next.
		Host.Press(key);
		Host.Frame();
		Host.Release(key);
		Host.Frame();
	}

	/// <summary>
	/// LastOrDefault takes the most recent record with that name, or the default when none was
	/// drawn.
	/// </summary>
	protected static GUIRecord Drawn(string name) { return Host.Drawn.LastOrDefault(r => r.Name == name); }
	protected static bool Shows(string text) { return Host.Drawn.Any(r => r.Text == text); }

	protected static void ClickOn(string name)
	{
		// Clicks one unit inside the top-left corner so the point falls within the rect, then runs
		// two frames.
		Rect r = Drawn(name).Rect;
		Host.Click(r.x + 1, r.y + 1);
		Host.Frame();
		Host.Frame();
	}

	protected static GameObject Box(string name, Vector3 position, Vector3 size, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	protected static GameSettings LevelCamera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		// Ten units back on z, so the camera faces the plane at z 0 where the tests place objects.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		camera.AddComponent<CameraFadeScreen>();
		return camera.AddComponent<GameSettings>();
	}

	/// <summary>The player as a level holds it, feet at its pivot, with a ground box under it.</summary>
	protected static GameObject Player(Vector3 position)
	{
		// The ground is 200 by 1 by 4 and centred half a unit down, so its top face is at y 0,
		// where the feet rest.
		Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 4));
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.transform.position = position;
		// Turned so that its forward, which the push rays follow, is the level's +x.
		player.transform.rotation = Quaternion.Euler(0, 90, 0);
		BoxCollider box = player.AddComponent<BoxCollider>();
		// A centre one unit up and a height of two put the collider's bottom at the pivot.
		box.center = new Vector3(0, 1, 0);
		box.size = new Vector3(1, 2, 1);
		player.AddComponent<Rigidbody>().useGravity = false;
		player.AddComponent<AudioSource>();
		GameObject model = new GameObject("Model");
		model.transform.parent = player.transform;
		model.AddComponent<Animation>();
		PlatformerControllerMOD controller = player.AddComponent<PlatformerControllerMOD>();
		controller.animatedPlayerModel = model.transform;
		// The prefab comes from Host.Asset by name.
		controller.DeathFeedbackPrefab = Host.Asset("Death Feedback").transform;
		player.AddComponent<PlatformerPhysicsMOD>();
		player.AddComponent<PlatformerAnimationMOD>().animatedPlayerModel = model.transform;
		player.AddComponent<PlayerGrabCaisse>().animatedPlayerModel = model.transform;
		HealthCircle health = player.AddComponent<HealthCircle>();
		// All five textures are set before Reset is called.
		health.t_pv0 = Texture("pv0");
		health.t_pv1 = Texture("pv1");
		health.t_pv2 = Texture("pv2");
		health.t_pv3 = Texture("pv3");
		health.t_pv4 = Texture("pv4");
		health.Reset();
		return player;
	}

	/// <summary>The texture HealthCircle drew in the last frame.</summary>
	protected static string HealthTexture() { return Host.Drawn.Single(r => r.Kind == "Texture").Image.name; }

	protected static Pickup Bonus(int id)
	{
		// Placed at x 30, clear of a player at the origin, and made a trigger so it is picked up
		// rather than pushed.
		GameObject go = Box("Bonus", new Vector3(30, 1, 0), Vector3.one, "Bonus");
		go.collider.isTrigger = true;
		Pickup pickup = go.AddComponent<Pickup>();
		pickup.bonus_ID = id;
		pickup.sound = Clip("ding");
		GameObject look = new GameObject("Look");
		look.AddComponent<MeshRenderer>();
		pickup.pickupPhysique = look.transform;
		pickup.particleToControl = Particles("Sparks");
		return pickup;
	}

	protected static Texture2D Texture(string name)
	{
		// A one-pixel texture; only its name matters, which HealthTexture reads back.
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}

	protected static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	protected static Material Mat(string name)
	{
		Material material = new Material();
		material.name = name;
		return material;
	}

	protected static GameObject Particles(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<ParticleSystem>();
		return go;
	}
}
