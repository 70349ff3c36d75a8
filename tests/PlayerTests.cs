/*
 * Checks the player object that Player builds at the origin. The tests cover the controller
 * reading input; the physics component's walk, sprint, jump, crouch, wall contact and reset; hits,
 * death and respawn; facing and animation clips; and the two health displays. The properties look
 * up components on each use. Time moves only through Host.Frame and Host.Run, and contacts are
 * sent with SendMessage and Host.Contact.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The player as a level holds it (J13 to J18).</summary>
public class PlayerTests : SceneTest
{
	readonly GameObject player;

	public PlayerTests()
	{
		player = Player(Vector3.zero);
	}

	PlatformerControllerMOD Controller { get { return player.GetComponent<PlatformerControllerMOD>(); } }
	PlatformerPhysicsMOD Physics { get { return player.GetComponent<PlatformerPhysicsMOD>(); } }
	/// <summary>
	/// The model's localScale.z shows facing: −1 is left and 1 is right.
	/// </summary>
	Transform Model { get { return Controller.animatedPlayerModel; } }
	Animation Clips { get { return Model.GetComponent<Animation>(); } }
	BoxCollider Body { get { return player.GetComponent<BoxCollider>(); } }

	[Fact]
	public void J13_InputWalksSprintsJumpsCrouchesAndRestarts()
	{
		Host.Frame();
		Host.SetAxis("Horizontal", 1);
		Host.Run(1f);
		Assert.True(player.transform.position.x > 5);
		// Walking caps at 15 in x and sprinting at 20. Releasing the input brings x velocity to
		// exactly 0 within half a second.
		Assert.Equal(15f, player.rigidbody.velocity.x, 2);
		Host.Press(KeyCode.LeftShift);
		Host.Run(0.5f);
		Assert.Equal(20f, player.rigidbody.velocity.x, 2);
		Host.Release(KeyCode.LeftShift);
		Host.SetAxis("Horizontal", 0);
		Host.Run(0.5f);
		Assert.Equal(0f, player.rigidbody.velocity.x);
		Host.Press("Jump");
		Host.Frame();
		Host.Release("Jump");
		Host.Run(0.2f);
		Assert.True(player.transform.position.y > 1);
		// There is no contact solver to land on: the body is put back.
		Physics.Reset();
		// Holding Vertical halves the collider height from 2 to 1, and releasing restores it.
		Host.Press("Vertical");
		Host.Frame();
		Assert.Equal(1f, Body.size.y);
		Host.Release("Vertical");
		Host.Frame();
		Assert.Equal(2f, Body.size.y);
		// Shift let go during the death sequence, where the controller does not read it.
		Host.Press(KeyCode.LeftShift);
		// R starts a death sequence. Control returns by 2.6 seconds with the body back at the
		// origin.
		Host.Press(KeyCode.R);
		Host.Frame();
		Host.Release(KeyCode.R);
		Host.Release(KeyCode.LeftShift);
		Assert.False(Controller.HasControl());
		Host.Run(2.6f);
		Assert.True(Controller.HasControl());
		Assert.Equal(Vector3.zero, player.transform.position);
		// Without control, held input moves nothing, and GiveControl resumes walking at 15.
		Controller.RemoveControl();
		Host.SetAxis("Horizontal", 1);
		Host.Run(0.5f);
		Assert.Equal(Vector3.zero, player.transform.position);
		Controller.GiveControl();
		Host.Run(1f);
		Assert.Equal(15f, player.rigidbody.velocity.x, 2);
	}

	[Fact]
	public void J14_SpeedJumpGravityCrouchWallAndReset()
	{
		GameObject axe = new GameObject("Axe");
		AxeCrouch crouch = axe.AddComponent<AxeCrouch>();
		Physics.axeCrouch = crouch;
		Host.Frame();
		// Control is removed so that only the direct Physics calls below move the body.
		Controller.RemoveControl();
		for (int i = 0; i < 50; i++) { Physics.Walk(1); Host.Frame(); }
		Assert.Equal(15f, player.rigidbody.velocity.x, 3);
		Physics.StartSprint();
		for (int i = 0; i < 50; i++) { Physics.Walk(1); Host.Frame(); }
		Assert.Equal(20f, player.rigidbody.velocity.x, 3);
		Physics.StopSprint();
		Host.Run(0.5f);
		// After sprinting, the body rests at y 0 with no vertical speed.
		Assert.Equal(0f, player.rigidbody.velocity.y);
		Assert.Equal(0f, player.transform.position.y);

		Physics.Jump();
		Assert.Equal(15f, player.rigidbody.velocity.y);
		Host.Run(0.2f);
		float rising = player.rigidbody.velocity.y;
		Assert.True(rising < 15f);
		// A second Jump while rising leaves the velocity as it was.
		Physics.Jump();
		Assert.Equal(rising, player.rigidbody.velocity.y);
		Physics.Reset();

		Physics.Crouch();
		// Crouching twice equals crouching once. The collider halves to height 1 with its centre
		// at 0.5, so its bottom stays at 0.
		Physics.Crouch();
		Assert.Equal(1f, Body.size.y);
		Assert.Equal(0.5f, Body.center.y);
		Host.Run(0.6f);
		Assert.Equal(crouch.crouchingLocalPosition, axe.transform.localPosition);
		Physics.UnCrouch();
		Assert.Equal(2f, Body.size.y);
		Assert.Equal(1f, Body.center.y);
		Host.Run(0.6f);
		Assert.Equal(crouch.standingLocalPosition, axe.transform.localPosition);

		// A wall met in the air pushes the body out, stops it, and holds it for its stickiness.
		Box("Wall", new Vector3(3.5f, 20, 0), new Vector3(1, 40, 4));
		// The wall's left face is at 3. The player starting at 2.6 is pushed out to 2.5, its right
		// edge meeting that face.
		player.transform.position = new Vector3(2.6f, 20, 0);
		player.rigidbody.velocity = new Vector3(5, 0, 0);
		Host.Run(0.1f);
		Assert.True(Physics.IsOnWall());
		Assert.Equal(2.5f, player.transform.position.x, 3);
		// Twenty frames of walking away leave it held, and by thirty it has left.
		for (int i = 0; i < 20; i++) { Physics.Walk(-1); Host.Frame(); }
		Assert.Equal(2.5f, player.transform.position.x, 3);
		for (int i = 0; i < 10; i++) { Physics.Walk(-1); Host.Frame(); }
		Assert.True(player.transform.position.x < 2.4f);

		// Reset moves to the respawn point and clears velocity. It also restores the standing
		// collider even from a crouch.
		Physics.Crouch();
		Physics.SetRespawnPoint(new Vector3(-4, 0, 0));
		Physics.Reset();
		Assert.Equal(new Vector3(-4, 0, 0), player.transform.position);
		Assert.Equal(Vector3.zero, player.rigidbody.velocity);
		Assert.Equal(2f, Body.size.y);
	}

	[Fact]
	public void J15_HitTakesHealthStunsAndGivesInvulnerability()
	{
		Host.Run(0.1f);
		// A hit of 1 stuns and grants invulnerability, dropping health from 4 to 3 and spawning
		// one death feedback. Control returns within 0.5 seconds and vulnerability by about 2.1.
		Controller.HitPlayer(1);
		Assert.False(Controller.HasControl());
		Assert.False(Controller.IsVulnerable());
		Host.Frame();
		Assert.Equal("pv3", HealthTexture());
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Death Feedback(Clone)");
		Host.Run(0.5f);
		Assert.True(Controller.HasControl());
		Host.Run(1.6f);
		Assert.True(Controller.IsVulnerable());
		// A hit that empties the health kills instead of stunning.
		Controller.HitPlayer(3);
		Host.Frame();
		Assert.Equal("pv0", HealthTexture());
		Assert.True(Clips.IsPlaying("death"));
		Assert.False(Controller.IsVulnerable());
		Host.Run(1f);
		Assert.False(Controller.HasControl());
	}

	[Fact]
	public void J16_DeathResetsCratesBonusesBodyAnimationControlAndHealth()
	{
		GameObject crate = Box("Crate", new Vector3(5, 0.5f, 0), Vector3.one, "Caisse");
		crate.AddComponent<ResetCaisse>();
		GameObject portal = new GameObject("Portal");
		portal.tag = "ExitPortal";
		PortalBonusManager bonuses = portal.AddComponent<PortalBonusManager>();
		Pickup bonus = Bonus(4);
		Host.Frame();
		// The bonus is collected through its trigger so that the death below must clear it.
		bonus.SendMessage("OnTriggerEnter", player.collider);
		// The player dies while pushing the crate.
		player.transform.position = new Vector3(20, 0, 0);
		crate.transform.position = new Vector3(21, 1, 0);
		player.SendMessage("OnCollisionStay", Host.Contact(crate.collider, new Vector3(20.5f, 1, 0), Vector3.left));
		Assert.Equal(player.transform, crate.transform.parent);
		Controller.HitPlayer(1);
		// The kill comes 0.6 seconds after the hit.
		Host.Run(0.6f);
		Controller.KillPlayer();
		Host.Run(2.4f);
		Assert.False(Controller.HasControl());
		// 2.4 seconds after the kill nothing has reset. By 2.6 seconds the crate is back at its
		// start and unparented, the bonuses are uncollected, and the player is at the origin with
		// control and health 4.
		Assert.Equal(new Vector3(21, 1, 0), crate.transform.position);
		Host.Run(0.2f);
		Assert.Equal(new Vector3(5, 0.5f, 0), crate.transform.position);
		Assert.Null(crate.transform.parent);
		Assert.Empty(bonuses.getCollectedBonusList());
		Assert.True(bonus.pickupPhysique.renderer.enabled);
		Assert.Equal(Vector3.zero, player.transform.position);
		Assert.False(Clips.IsPlaying("death"));
		Assert.True(Controller.HasControl());
		Assert.Equal("pv4", HealthTexture());
	}

	[Fact]
	public void J17_ModelFacesTheWayItMovesAndPlaysTheStateClip()
	{
		Host.Frame();
		Host.SetAxis("Horizontal", -1);
		Host.Run(0.3f);
		// Facing left flips the model's z scale to −1 and keeps it there after stopping.
		Assert.Equal(-1f, Model.localScale.z);
		Assert.True(Clips.IsPlaying("walk"));
		Host.SetAxis("Horizontal", 0);
		Host.Run(0.5f);
		Assert.True(Clips.IsPlaying("idle"));
		Assert.Equal(-1f, Model.localScale.z);

		// The push ray follows the facing: a crate on the left is pushed, a wall on the right lets it go.
		Vector3 at = player.transform.position;
		GameObject crate = Box("Crate", at + new Vector3(-1, 1, 0), Vector3.one, "Caisse");
		// The crate is on the left, which the model now faces, so the contact parents it to the
		// player.
		player.SendMessage("OnCollisionStay", Host.Contact(crate.collider, at, Vector3.right));
		Assert.Equal(player.transform, crate.transform.parent);
		Host.Frame();
		Assert.True(Clips.IsPlaying("push"));
		Host.SetAxis("Horizontal", 1);
		Host.Run(0.2f);
		Assert.Equal(1f, Model.localScale.z);
		Box("Wall", player.transform.position + new Vector3(3, 1, 0), Vector3.one);
		// After turning right toward the wall, the same contact lets the crate go.
		player.SendMessage("OnCollisionStay", Host.Contact(crate.collider, at, Vector3.right));
		Assert.Null(crate.transform.parent);
		Host.Frame();
		Assert.True(Clips.IsPlaying("walk"));

		// The hit clip plays, and walk resumes within 0.6 seconds while the axis is still held.
		Controller.HitPlayer(1);
		Host.Frame();
		Assert.True(Clips.IsPlaying("hit"));
		Host.Run(0.6f);
		Assert.True(Clips.IsPlaying("walk"));
		Controller.KillPlayer();
		Host.Frame();
		// A hit during death leaves the death clip playing. Walk returns about 2.6 seconds later.
		Controller.HitPlayer(1);
		Host.Run(2f);
		Assert.True(Clips.IsPlaying("death"));
		Host.Run(0.6f);
		Assert.True(Clips.IsPlaying("walk"));
	}

	[Fact]
	public void J18_HealthCircleAndHealthBarDrawHealthAndSoundDeathOnce()
	{
		HealthCircle circle = player.GetComponent<HealthCircle>();
		circle.deathSound = Clip("death");
		Host.Frame();
		Assert.Equal("pv4", HealthTexture());
		// Health 4 less 2 shows pv2. InstantDeath shows pv0 with a single death sound.
		circle.RemoveHealth(2);
		Host.Frame();
		Assert.Equal("pv2", HealthTexture());
		circle.InstantDeath();
		Host.Run(0.1f);
		Assert.Equal("pv0", HealthTexture());
		Assert.Single(Host.OneShots(player.GetComponent<AudioSource>()));
		circle.Reset();
		Host.Frame();
		Assert.Equal("pv4", HealthTexture());

		Object.Destroy(player);
		GameSettings settings = LevelCamera();
		// The bar draws one foreground per health point and always four backgrounds. Space leaves
		// health unchanged, and each left control takes one point.
		HealthBar bar = settings.gameObject.AddComponent<HealthBar>();
		bar.healthBackground = Texture("back");
		bar.healthForeground = Texture("front");
		bar.deathSound = Clip("death");
		bar.Reset();
		Host.Frame();
		Assert.Equal(4, Host.Drawn.Count(r => r.Image == bar.healthForeground));
		Tap(KeyCode.Space);
		Assert.Equal(4, Host.Drawn.Count(r => r.Image == bar.healthForeground));
		Tap(KeyCode.LeftControl);
		Assert.Equal(3, Host.Drawn.Count(r => r.Image == bar.healthForeground));
		Assert.Equal(4, Host.Drawn.Count(r => r.Image == bar.healthBackground));
		// Four taps from 3 go past empty, yet the death sound plays only once.
		for (int i = 0; i < 4; i++) Tap(KeyCode.LeftControl);
		Assert.Equal(0, Host.Drawn.Count(r => r.Image == bar.healthForeground));
		Assert.Single(Host.OneShots(settings.GetComponent<AudioSource>()));
	}
}
