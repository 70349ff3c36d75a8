/*
 * Each test runs in a scene built by the constructor: a level camera, a player at the origin, and
 * an object tagged ExitPortal that holds the PortalBonusManager whose collected-bonus list the
 * tests read. The tests advance the scene with Host.Frame and Host.Run. They send OnTriggerEnter,
 * OnTriggerStay and OnCollisionEnter by hand through SendMessage, so contacts never come from the
 * physics stub. Then they assert what can be observed: the player's position, the health texture
 * name, renderer, light and particle flags, how many clones exist, and the portal's list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Checkpoints, hazards, turrets and pickups (J19 to J22).</summary>
public class LevelTests : SceneTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts with its own player and
	/// portal.
	/// </summary>
	readonly GameObject player;
	readonly PortalBonusManager portal;

	public LevelTests()
	{
		LevelCamera();
		player = Player(Vector3.zero);
		GameObject exit = new GameObject("Portal");
		exit.tag = "ExitPortal";
		portal = exit.AddComponent<PortalBonusManager>();
	}

	/// <summary>
	/// Looked up on each use, so it gives null if the component is gone.
	/// </summary>
	PlatformerControllerMOD Controller { get { return player.GetComponent<PlatformerControllerMOD>(); } }
	/// <summary>
	/// Counts only active Untagged objects whose name matches exactly, and Instantiate names a copy
	/// after its source plus "(Clone)". So Count("Burst(Clone)") counts spawned copies of the Burst
	/// asset.
	/// </summary>
	static int Count(string name) { return GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == name); }

	[Fact]
	public void J19_CheckpointSetsRespawnRefillsLightsAndSavesCratesAndBonuses()
	{
		GameObject checkpoint = Box("Checkpoint", new Vector3(12, 0, 0), Vector3.one);
		CheckpointMOD cp = checkpoint.AddComponent<CheckpointMOD>();
		cp.objetPlat = new GameObject("Plate");
		cp.objetPlat.AddComponent<MeshRenderer>();
		cp.material_CP_On = Mat("on");
		cp.lightToControl = new GameObject("Light");
		cp.lightToControl.AddComponent<Light>().enabled = false;
		cp.particleToControl = Particles("Glow");
		cp.particleToControl.GetComponent<ParticleSystem>().enableEmission = false;
		cp.burstParticlePrefab = Host.Asset("Burst").transform;
		GameObject crate = Box("Crate", new Vector3(5, 0.5f, 0), Vector3.one, "Caisse");
		crate.AddComponent<ResetCaisse>();
		Pickup taken = Bonus(1), left = Bonus(2);
		// A first frame sends Start to every behaviour before any trigger message arrives.
		Host.Frame();
		// The crate stands at x = 7 when the checkpoint is touched, and it is moved to 9 only
		// afterwards. The later check that it is back at 7 therefore shows that the position was
		// saved at the touch.
		crate.transform.position = new Vector3(7, 0.5f, 0);
		taken.SendMessage("OnTriggerEnter", player.collider);
		Controller.HitPlayer(2);
		checkpoint.SendMessage("OnTriggerEnter", player.collider);
		Host.Frame();
		// The player took a hit of 2 just before touching the checkpoint, yet the texture is
		// "pv4".
		Assert.Equal("pv4", HealthTexture());
		Assert.Equal(cp.material_CP_On, cp.objetPlat.renderer.material);
		Assert.True(cp.particleToControl.GetComponent<ParticleSystem>().enableEmission);
		Assert.True(cp.lightToControl.GetComponent<Light>().enabled);
		Assert.Equal(1, Count("Burst(Clone)"));
		crate.transform.position = new Vector3(9, 0.5f, 0);
		left.SendMessage("OnTriggerEnter", player.collider);
		Controller.KillPlayer();
		// The 2.6 seconds give the respawn time to run. The bonus taken before the checkpoint
		// stays hidden and is the portal's single entry. The one taken after it is shown again.
		Host.Run(2.6f);
		Assert.Equal(new Vector3(12, 0, 0), player.transform.position);
		Assert.Equal(new Vector3(7, 0.5f, 0), crate.transform.position);
		Assert.False(taken.pickupPhysique.renderer.enabled);
		Assert.True(left.pickupPhysique.renderer.enabled);
		Assert.Single(portal.getCollectedBonusList());
	}

	[Fact]
	public void J20_HazardsKillHurtExplodeAndSelfDestruct()
	{
		Host.Frame();
		GameObject volume = Box("Void", new Vector3(0, -20, 0), Vector3.one);
		volume.AddComponent<DeathVolume>();
		// With control removed, the death volume spawns no Death Feedback clone. With control
		// given back, the same message takes control away and spawns exactly one.
		Controller.RemoveControl();
		volume.SendMessage("OnTriggerEnter", player.collider);
		Assert.Equal(0, Count("Death Feedback(Clone)"));
		Controller.GiveControl();
		volume.SendMessage("OnTriggerEnter", player.collider);
		Assert.False(Controller.HasControl());
		Assert.Equal(1, Count("Death Feedback(Clone)"));
		Host.Run(2.6f);

		GameObject flames = Box("Flames", new Vector3(3, 1, 0), Vector3.one);
		flames.AddComponent<FlammesVolume>();
		// After 1.1 seconds, two stay messages in a row bring the health texture to "pv2".
		Host.Run(1.1f);
		flames.SendMessage("OnTriggerStay", player.collider);
		flames.SendMessage("OnTriggerStay", player.collider);
		Host.Frame();
		Assert.Equal("pv2", HealthTexture());

		GameObject missile = Box("Missile", new Vector3(1, 1, 0), Vector3.one);
		MissileBoom boom = missile.AddComponent<MissileBoom>();
		boom.explosionPrefab = Host.Asset("Explosion").transform;
		// The contact sits at (0.5, 1, 0) with normal Vector3.right. The explosion's up axis is
		// expected to match that normal.
		missile.SendMessage("OnCollisionEnter", Host.Contact(player.collider, new Vector3(0.5f, 1, 0), Vector3.right));
		Host.Frame();
		Assert.Equal("pv0", HealthTexture());
		// A destroyed object converts to false, and the destroy takes effect only at the end of
		// the Host.Frame above.
		Assert.False(missile);
		GameObject explosion = GameObject.FindGameObjectsWithTag("Untagged").Single(g => g.name == "Explosion(Clone)");
		Assert.Equal(Vector3.right, explosion.transform.up);

		GameObject smoke = new GameObject("Smoke");
		// With a timer of 1, the object still exists at 0.9 seconds and is gone by 1.1.
		smoke.AddComponent<SelfDestruct>().AutoDestructTimer = 1;
		Host.Run(0.9f);
		Assert.True(smoke);
		Host.Run(0.2f);
		Assert.False(smoke);
	}

	[Fact]
	public void J21_MissileTurretFiresInTechnoOnlyWhenItsMissileIsGone()
	{
		GameObject prefab = Host.Asset("Missile");
		prefab.AddComponent<MissilePropulsion>().speed = 2;
		GameObject turret = new GameObject("Turret");
		turret.transform.position = new Vector3(10, 2, 0);
		TourelleVH90LanceMissiles launcher = turret.AddComponent<TourelleVH90LanceMissiles>();
		launcher.missilePrefab = prefab.transform;
		launcher.smokePrefab = Host.Asset("Smoke").transform;
		launcher.missileRespawnTime = 3;
		Host.Frame();
		Host.Frame();
		// After two frames there is exactly one copy, 1.5 units on the negative x side of the
		// turret at (10, 2, 0).
		GameObject first = GameObject.FindGameObjectsWithTag("Untagged").Single(g => g.name == "Missile(Clone)");
		Assert.Equal(new Vector3(8.5f, 2, 0), first.transform.position);
		Host.Run(1f);
		// The precision argument rounds to one decimal. At speed 2, one second moves the missile
		// from x = 8.5 to about 6.5.
		Assert.Equal(6.5f, first.transform.position.x, 1);
		// Four more seconds bring no second missile while the first one still exists.
		Host.Run(4f);
		Assert.Equal(1, Count("Missile(Clone)"));
		Object.Destroy(first);
		// The destroy happens at the end of the first frame of this run. No missile appears by 2.9
		// seconds, and one appears by 3.1, matching missileRespawnTime = 3.
		Host.Run(2.9f);
		Assert.Equal(0, Count("Missile(Clone)"));
		Host.Run(0.2f);
		Assert.Equal(1, Count("Missile(Clone)"));
		// After ChangeToMagic, destroying the missile brings no new one within 4 seconds.
		launcher.ChangeToMagic();
		Object.Destroy(GameObject.FindGameObjectsWithTag("Untagged").Single(g => g.name == "Missile(Clone)"));
		Host.Run(4f);
		Assert.Equal(0, Count("Missile(Clone)"));
	}

	[Fact]
	public void J21_JetsFollowTheWorldAndTheirColliderHalfADurationLater()
	{
		GameObject fire = Turret<TourelleLanceFlammes, SonLanceFlammes>(out ParticleSystem fireJet);
		GameObject acid = Turret<TourelleLanceAcide, SonLanceAcide>(out ParticleSystem acidJet);
		// After the first frame, the fire jet is stopped and the acid jet is playing. The fire
		// jet's collider is still enabled and is disabled only after 1.05 seconds, just over half
		// the jet duration of 2.
		Host.Frame();
		// Flames stop in techno, acid burns there.
		Assert.False(fireJet.isPlaying);
		Assert.True(acidJet.isPlaying);
		Assert.True(fireJet.collider.enabled);
		Host.Run(1.05f);
		Assert.False(fireJet.collider.enabled);
		// ChangeToMagic swaps the two: fire plays together with its AudioSource, and acid stops.
		// The colliders follow after another 1.05 seconds.
		fire.GetComponent<TourelleLanceFlammes>().ChangeToMagic();
		acid.GetComponent<TourelleLanceAcide>().ChangeToMagic();
		Host.Frame();
		Assert.True(fireJet.isPlaying);
		Assert.True(fire.GetComponent<AudioSource>().isPlaying);
		Assert.False(acidJet.isPlaying);
		Assert.True(acidJet.collider.enabled);
		Host.Run(1.05f);
		Assert.True(fireJet.collider.enabled);
		Assert.False(acidJet.collider.enabled);
		// With arretSiMag set, the fire jet stops even after the change above.
		fire.GetComponent<TourelleLanceFlammes>().arretSiMag = true;
		Host.Frame();
		Assert.False(fireJet.isPlaying);
	}

	static GameObject Turret<T, S>(out ParticleSystem jet) where T : Component, new() where S : Component, new()
	{
		// The AudioSource and the S component are added before T, so they already exist when T
		// receives Awake.
		GameObject turret = new GameObject(typeof(T).Name);
		turret.AddComponent<AudioSource>();
		turret.AddComponent<S>();
		GameObject flames = Box("Jet", Vector3.zero, Vector3.one);
		jet = flames.AddComponent<ParticleSystem>();
		jet.duration = 2;
		// GetField finds only a public field, here one named flammes on T. It is set after
		// AddComponent returns, so T's Awake runs before the jet is assigned, and Start on the
		// next frame runs after.
		typeof(T).GetField("flammes").SetValue(turret.AddComponent<T>(), flames);
		return turret;
	}

	[Fact]
	public void J22_BonusTakenOnceReportedByWorldAndResetUnlessSaved()
	{
		Pickup bonus = Bonus(6);
		Host.Frame();
		// A crate's collider does not collect the bonus.
		bonus.SendMessage("OnTriggerEnter", Box("Crate", Vector3.zero, Vector3.one).collider);
		Assert.Empty(portal.getCollectedBonusList());
		// Two touches by the player leave a single entry {6, 1} and play the sound once, at a
		// point.
		bonus.SendMessage("OnTriggerEnter", player.collider);
		bonus.SendMessage("OnTriggerEnter", player.collider);
		// Each entry in the portal's list is an int array, and Single requires exactly one of
		// them.
		Assert.Equal(new[] { 6, 1 }, (int[])portal.getCollectedBonusList().Cast<int[]>().Single());
		Assert.Equal(new[] { bonus.sound }, Host.ClipsAtPoint);
		Assert.False(bonus.pickupPhysique.renderer.enabled);
		Assert.False(bonus.particleToControl.GetComponent<ParticleSystem>().enableEmission);
		// Reset removes the entry from the portal and shows the pickup's renderer again.
		bonus.Reset();
		Assert.Empty(portal.getCollectedBonusList());
		Assert.True(bonus.pickupPhysique.renderer.enabled);
		// Taken after ChangeToMagic, the same bonus is reported as {6, -1}.
		bonus.ChangeToMagic();
		bonus.SendMessage("OnTriggerEnter", player.collider);
		Assert.Equal(new[] { 6, -1 }, (int[])portal.getCollectedBonusList().Cast<int[]>().Single());
	}
}
