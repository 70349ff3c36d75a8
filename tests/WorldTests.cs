/*
 * Exercises the components that follow the magic and techno worlds: material swaps, doors, crates,
 * moving platforms, cross-fades, mentors and sprite sheets. Triggers and collisions are raised by
 * SendMessage with a collider or a Host.Contact, and time moves on only through Host.Frame and
 * Host.Run, so each assert reads state after a known span of simulated seconds. Most tests take
 * one object through a series of ChangeToMagic and ChangeToTechno calls or world flags, checking
 * mass, local position, alpha, scale or texture offset at each step.
 */
using UnityEngine;
using Xunit;

/// <summary>The world swap and the level parts (J23 to J29).</summary>
public class WorldTests : SceneTest
{
	[Fact]
	public void J23_TriggersSwapOnceAChangeAndNotWithBothFlags()
	{
		// The swap, sound, arcanotron, rigidbody and mass components all sit on this one object,
		// whose collider is handed to both world triggers.
		GameObject switcher = Box("Arcanotron", Vector3.zero, Vector3.one);
		SwapMaterial swap = switcher.AddComponent<SwapMaterial>();
		swap.objetPlat = new GameObject("Plate");
		swap.objetPlat.AddComponent<MeshRenderer>();
		swap.material_mag = Mat("magic");
		swap.material_tech = Mat("techno");
		AudioSource sound = switcher.AddComponent<AudioSource>();
		SonArcanotron son = switcher.AddComponent<SonArcanotron>();
		son.soundArcanotronOn = Clip("on");
		son.soundArcanotronOff = Clip("off");
		ArcanotronActive arcanotron = switcher.AddComponent<ArcanotronActive>();
		arcanotron.objetMagique = new GameObject("Door");
		switcher.AddComponent<Rigidbody>();
		switcher.AddComponent<SonCaisse>();
		switcher.AddComponent<CaisseChangeMasse>().caissePhysique = switcher.transform;
		// Both trigger boxes overlap at the origin; their messages are sent by hand instead of
		// through physics.
		GameObject magic = Box("Magic side", Vector3.zero, Vector3.one * 10);
		magic.AddComponent<WorldMagicTrigger>();
		GameObject techno = Box("Techno side", Vector3.zero, Vector3.one * 10);
		techno.AddComponent<WorldTechnoTrigger>();

		// After a magic stay, the asserts expect the magic flag, the magic material, mass 0.5 and
		// exactly one 'on' sound.
		magic.SendMessage("OnTriggerStay", switcher.collider);
		Host.Run(0.1f);
		Assert.True(swap.insideMagic);
		Assert.Equal(swap.material_mag, swap.objetPlat.renderer.material);
		Assert.Equal(0.5f, switcher.rigidbody.mass);
		Assert.Equal(new[] { son.soundArcanotronOn }, Host.OneShots(sound));
		// A techno stay while the magic flag is still set leaves the magic material in place.
		techno.SendMessage("OnTriggerStay", switcher.collider);
		Host.Run(0.1f);
		Assert.Equal(swap.material_mag, swap.objetPlat.renderer.material);
		// Only after leaving magic does it switch to techno, with mass back at 10 and one 'off'
		// sound, making two sounds in all.
		magic.SendMessage("OnTriggerExit", switcher.collider);
		Host.Run(0.1f);
		Assert.False(swap.insideMagic);
		Assert.Equal(swap.material_tech, swap.objetPlat.renderer.material);
		Assert.Equal(10f, switcher.rigidbody.mass);
		Assert.Equal(new[] { son.soundArcanotronOn, son.soundArcanotronOff }, Host.OneShots(sound));
	}

	[Fact]
	public void J24_DoorMovesReversesWithoutAJumpAndFollowsItsSwitches()
	{
		GameObject door = new GameObject("Door");
		AudioSource sound = door.AddComponent<AudioSource>();
		Porte porte = door.AddComponent<Porte>();
		Host.Frame();
		porte.Open();
		// About 1.5 after 0.5 s and 3 after 1.1 s fit a travel of 3 units at roughly 3 units a
		// second.
		Host.Run(0.5f);
		Assert.Equal(1.5f, door.transform.localPosition.y, 1);
		Assert.True(sound.isPlaying);
		float at = door.transform.localPosition.y;
		// Closing mid-travel may move the door down by less than 0.1 in one frame, so it reverses
		// from its current height instead of jumping.
		porte.Close();
		Host.Frame();
		Assert.InRange(door.transform.localPosition.y, at - 0.1f, at);
		Host.Run(0.5f);
		Assert.Equal(0f, door.transform.localPosition.y);
		Assert.False(porte.isMoving());
		Assert.False(sound.isPlaying);

		GameObject arcanotron = new GameObject("Arcanotron");
		arcanotron.AddComponent<AudioSource>();
		arcanotron.AddComponent<SonArcanotron>();
		ArcanotronActive magic = arcanotron.AddComponent<ArcanotronActive>();
		magic.objetMagique = door;
		// Through the arcanotron, magic opens the door and techno closes it.
		magic.ChangeToMagic();
		Host.Run(1.1f);
		Assert.Equal(3f, door.transform.localPosition.y);
		magic.ChangeToTechno();
		Host.Run(1.1f);
		Assert.Equal(0f, door.transform.localPosition.y);
		GameObject energitron = new GameObject("Energitron");
		energitron.AddComponent<AudioSource>();
		energitron.AddComponent<SonEnergitron>();
		EnergitronActive tech = energitron.AddComponent<EnergitronActive>();
		tech.objetTech = door;
		// The energitron works the other way: magic then techno in the same frame leaves the door
		// fully open.
		tech.ChangeToMagic();
		tech.ChangeToTechno();
		Host.Run(1.1f);
		Assert.Equal(3f, door.transform.localPosition.y);
	}

	[Fact]
	public void J25_CratesFallStopChangeMassCarryAndReset()
	{
		GameObject player = Player(new Vector3(20, 0, 0));
		GameObject crate = new GameObject("Crate");
		crate.tag = "Caisse";
		crate.transform.position = new Vector3(0, 3, 0);
		BoxCollider box = crate.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 0.5f, 0);
		crate.AddComponent<Rigidbody>().useGravity = false;
		CaissePhysics physics = crate.AddComponent<CaissePhysics>();
		crate.AddComponent<CaisseGrabPlayer>();
		ResetCaisse reset = crate.AddComponent<ResetCaisse>();
		Host.Frame();
		// Rigidbody gravity is off, so the fall faster than 5 units a second is expected to come
		// from the crate's own scripts.
		Host.Run(0.3f);
		Assert.True(crate.rigidbody.velocity.y < -5);
		Assert.False(physics.IsOnGround());
		// Dropped onto the ground at the origin with a sideways speed of 4; one frame later it
		// must be grounded with its velocity zeroed.
		crate.transform.position = Vector3.zero;
		crate.rigidbody.velocity = new Vector3(4, 0, 0);
		Host.Frame();
		Assert.True(physics.IsOnGround());
		Assert.Equal(Vector3.zero, crate.rigidbody.velocity);

		crate.AddComponent<SonCaisse>();
		CaisseChangeMasse mass = crate.AddComponent<CaisseChangeMasse>();
		mass.caissePhysique = crate.transform;
		// Magic gives mass 0.5 and techno gives mass 10.
		mass.ChangeToMagic();
		Assert.Equal(0.5f, crate.rigidbody.mass);
		mass.ChangeToTechno();
		Assert.Equal(10f, crate.rigidbody.mass);
		// Inside a magic zone, a techno crate takes the magic mass.
		mass.insideMagic = true;
		Host.Frame();
		Assert.Equal(0.5f, crate.rigidbody.mass);

		// A player standing on the crate rides it, until it leaves.
		player.transform.position = new Vector3(0, 1, 0);
		crate.SendMessage("OnCollisionStay", Host.Contact(player.collider, new Vector3(0, 1, 0), Vector3.up));
		Assert.Equal(crate.transform, player.transform.parent);
		// The exit contact uses the same point and normal as the stay.
		crate.SendMessage("OnCollisionExit", Host.Contact(player.collider, new Vector3(0, 1, 0), Vector3.up));
		Assert.Null(player.transform.parent);

		// The second save is made while the crate is parented to the player, yet Reset returns it
		// to x 2, so that save does not replace the first.
		crate.transform.position = new Vector3(2, 0, 0);
		reset.SavePosition();
		crate.transform.parent = player.transform;
		crate.transform.position = new Vector3(4, 0, 0);
		reset.SavePosition();
		reset.Reset();
		Assert.Equal(new Vector3(2, 0, 0), crate.transform.position);
		// ReturnToParent clears the player parent the crate was given.
		reset.ReturnToParent();
		Assert.Null(crate.transform.parent);
	}

	[Fact]
	public void J26_PlatformGlidesHaltsByWorldAndBySecurePlatformAndCarries()
	{
		GameObject platform = new GameObject("Platform");
		platform.tag = "PlateformeHorizontale";
		AudioSource sound = platform.AddComponent<AudioSource>();
		platform.AddComponent<SonPlateformeHorizontale>();
		MovingPlatform moving = platform.AddComponent<MovingPlatform>();
		platform.AddComponent<PlatformGrabPlayer>();
		GameObject secure = new GameObject("Secure");
		secure.AddComponent<SecurePlatform>().parentPlatform = platform;
		GameObject player = Player(new Vector3(20, 0, 0));
		// About 1 after pi/2 seconds and 2 after pi seconds fit x = 1 - cos t, a smooth glide from
		// 0 to 2.
		Host.Run(Mathf.PI * 0.5f);
		Assert.Equal(1f, platform.transform.position.x, 1);
		Host.Run(Mathf.PI * 0.5f);
		Assert.Equal(2f, platform.transform.position.x, 2);
		// The platform holds at 2 while the player is in the secure zone. After the exit it moves
		// back below 1.95 within half a second.
		secure.SendMessage("OnTriggerEnter", player.collider);
		Host.Run(0.5f);
		Assert.Equal(2f, platform.transform.position.x, 2);
		secure.SendMessage("OnTriggerExit", player.collider);
		Host.Run(0.5f);
		Assert.True(platform.transform.position.x < 1.95f);
		// Magic halts the platform where it stands and silences it; techno restarts the sound at
		// once.
		moving.ChangeToMagic();
		float halted = platform.transform.position.x;
		Host.Run(0.5f);
		Assert.Equal(halted, platform.transform.position.x);
		Assert.False(sound.isPlaying);
		moving.ChangeToTechno();
		Assert.True(sound.isPlaying);

		// The upward normal marks the player as on top. Once parented, the player's x offset from
		// the platform must hold to three decimals while the platform moves.
		platform.SendMessage("OnCollisionEnter", Host.Contact(player.collider, Vector3.zero, Vector3.up));
		Assert.Equal(platform.transform, player.transform.parent);
		float offset = player.transform.position.x - platform.transform.position.x;
		Host.Run(0.5f);
		Assert.NotEqual(halted, platform.transform.position.x);
		Assert.Equal(offset, player.transform.position.x - platform.transform.position.x, 3);
		platform.SendMessage("OnCollisionExit", Host.Contact(player.collider, Vector3.zero, Vector3.up));
		Assert.Null(player.transform.parent);
	}

	[Fact]
	public void J27_CrossFadeAlphasAddUpToOne()
	{
		GameObject fader = new GameObject("Tree");
		CrossFade fade = fader.AddComponent<CrossFade>();
		fade.objetMagique = new GameObject("Magic tree");
		Material magic = fade.objetMagique.AddComponent<MeshRenderer>().material;
		fade.objetTechno = new GameObject("Techno tree");
		Material techno = fade.objetTechno.AddComponent<SkinnedMeshRenderer>().material;
		// At start the magic tree is opaque and the techno tree is transparent.
		Host.Frame();
		Assert.Equal(1f, magic.color.a);
		Assert.Equal(0f, techno.color.a);
		// Magic alpha near 0.5 after 0.25 s means a fade of about half a second. The two alphas
		// sum to 1 within four decimals, and magic reaches 0 by 0.55 s.
		fade.insideTechno = true;
		Host.Frame();
		Host.Run(0.25f);
		Assert.Equal(0.5f, magic.color.a, 1);
		Assert.Equal(1f, magic.color.a + techno.color.a, 4);
		Host.Run(0.3f);
		Assert.Equal(0f, magic.color.a);
		Assert.False(fade.currentWorld());
	}

	[Fact]
	public void J28_MentorOpensTheFigureOfTheWorldOnlyWhileEnabled()
	{
		GameObject player = Player(new Vector3(5, 10, 3));
		GameObject mentor = new GameObject("Mentor");
		MentorSwitch mentors = mentor.AddComponent<MentorSwitch>();
		mentors.mentorMagique = new GameObject("Magic mentor");
		mentors.mentorMagique.AddComponent<MentorResize>();
		mentors.mentorTechno = new GameObject("Techno mentor");
		mentors.mentorTechno.AddComponent<MentorResize>();
		mentors.mentorTechno.AddComponent<MentorLookAtPlayer>();
		mentors.pancarte = new GameObject("Sign");
		Material sign = mentors.pancarte.AddComponent<MeshRenderer>().material;
		mentors.pancarte.AddComponent<FadeMaterial>();
		GameObject zone = new GameObject("Zone");
		zone.AddComponent<MentorTrigger>().mentorSwapper = mentor;
		// With no world flag set and the player outside, the techno figure stays at zero scale and
		// the sign stays transparent.
		Host.Run(1.1f);
		Assert.Equal(Vector3.zero, mentors.mentorTechno.transform.localScale);
		Assert.Equal(0f, sign.color.a);
		// With magic on but the player outside the zone, the magic figure also stays at zero
		// scale.
		mentors.insideMagic = true;
		Host.Run(1.1f);
		Assert.Equal(Vector3.zero, mentors.mentorMagique.transform.localScale);
		// Entering grows only the magic figure, to scale 3 within 1.1 s, and fades the sign fully
		// in.
		zone.SendMessage("OnTriggerEnter", player.collider);
		Host.Run(1.1f);
		Assert.Equal(new Vector3(3, 3, 3), mentors.mentorMagique.transform.localScale);
		Assert.Equal(Vector3.zero, mentors.mentorTechno.transform.localScale);
		Assert.Equal(1f, sign.color.a);
		// Coming back mid-fade, the sign fades in again at the same speed.
		zone.SendMessage("OnTriggerExit", player.collider);
		Host.Run(0.25f);
		zone.SendMessage("OnTriggerEnter", player.collider);
		Host.Run(0.3f);
		Assert.Equal(1f, sign.color.a);
		// After leaving, the figure shrinks to zero and the alpha ends at or below 0.
		zone.SendMessage("OnTriggerExit", player.collider);
		Host.Run(1.1f);
		Assert.Equal(Vector3.zero, mentors.mentorMagique.transform.localScale);
		Assert.True(sign.color.a <= 0f);
		// The figure turns about y only, towards the player.
		Transform figure = mentors.mentorTechno.transform;
		Vector3 toPlayer = player.transform.position - figure.position;
		toPlayer.y = 0;
		// The player stands at y 10, so this only holds if the figure ignores height when it
		// turns.
		Assert.Equal(toPlayer.normalized, figure.forward);
	}

	[Fact]
	public void J29_SpritesStepTheirFramesAndMorphByTag()
	{
		GameObject sheet = new GameObject("Sheet");
		Material material = sheet.AddComponent<MeshRenderer>().material;
		sheet.AddComponent<AnimatedSprite>();
		// An offset of 0.25 is six frames of width 1/24 after just over three seconds.
		Host.Run(3.01f);
		Assert.Equal(0.25f, material.GetTextureOffset("_MainTex").x, 4);
		Assert.Equal(1f / 24, material.GetTextureScale("_MainTex").x, 4);

		GameObject platform = new GameObject("Platform");
		platform.tag = "PlateformeVerticale";
		MorphingSprite morph = platform.AddComponent<MorphingSprite>();
		morph.objetPlat = new GameObject("Plate");
		morph.objetPlat.AddComponent<MeshRenderer>();
		morph.spriteMorph = Mat("morph");
		morph.material_mag = Mat("magic");
		morph.material_tech = Mat("techno");
		// On its first frame the plate shows the morph sheet, 15 rows high, at its top row, an
		// offset of 1 - 1/15.
		Host.Frame();
		Assert.Equal(morph.spriteMorph, morph.objetPlat.renderer.material);
		Assert.Equal(1f / 15, morph.spriteMorph.GetTextureScale("_MainTex").y, 4);
		Assert.Equal(1f - 1f / 15, morph.spriteMorph.GetTextureOffset("_MainTex").y, 4);
		// Within 0.4 s the morph ends and the 19-row techno sheet takes its place.
		Host.Run(0.4f);
		Assert.Equal(morph.material_tech, morph.objetPlat.renderer.material);
		Assert.Equal(1f / 19, morph.material_tech.GetTextureScale("_MainTex").y, 4);
		// Towards magic the morph sheet plays backwards, from its last frame.
		morph.ChangeToMagic();
		// Starting from the last frame puts the offset at 0, the bottom row.
		Host.Frame();
		Assert.Equal(0f, morph.spriteMorph.GetTextureOffset("_MainTex").y, 4);
		// The morph ends on the 36-row magic sheet.
		Host.Run(0.4f);
		Assert.Equal(morph.material_mag, morph.objetPlat.renderer.material);
		Assert.Equal(1f / 36, morph.material_mag.GetTextureScale("_MainTex").y, 4);
	}
}
