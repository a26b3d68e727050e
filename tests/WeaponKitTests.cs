/*
 * Exercises the first-person weapon kit in the bare scene. Weapon wires a genericShooter to
 * hand-made camera, player, audio, clips, shell, muzzle and raycastfire objects and places a
 * target ahead; tests then press buttons through Input and step time. Waits are set past the clip
 * lengths given here: 0.3 s after the 0.2 s ready clip, 0.2 s between 0.1 s fire clips, and 1.1 s
 * after the 1 s reload clip. The player-side tests build playercontroller, playerrotate,
 * weaponSway and shell on their own.
 */
using UnityEngine;
using Xunit;

public class WeaponKitTests : SceneTest
{
	// A weapon as its prefab joins it, with a target 2 wide 10 ahead of its rayfirer: wider than
	// the unaimed spread there.
	static genericShooter Weapon(out playercontroller target)
	{
		// Tagged MainCamera so that Camera.main finds it when the aiming test reads its view.
		new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
		GameObject player = new GameObject("Player", typeof(playercontroller));
		// Its own update stays off, yet canrun still changes under aiming.
		player.GetComponent<playercontroller>().enabled = false;
		GameObject gun = new GameObject("Gun");
		Animation clips = gun.AddComponent<Animation>();
		gun.AddComponent<weaponSway>().myCamera = player.transform;
		genericShooter shooter = gun.AddComponent<genericShooter>();
		shooter.player = player.transform;
		shooter.weaponRoot = new GameObject("Weapon Root", typeof(Animator)).transform;
		shooter.myAudioSource = gun.AddComponent<AudioSource>();
		shooter.fireAudioSource = gun.AddComponent<AudioSource>();
		shooter.emptySound = new AudioClip { length = 0.5f };
		shooter.fireAnim = Clip(clips, "Fire", 0.1f);
		shooter.reloadAnim = Clip(clips, "Reload", 1f);
		shooter.readyAnim = Clip(clips, "Ready", 0.2f);
		shooter.shell = new GameObject("Shell", typeof(Rigidbody));
		shooter.shellPos = gun.transform;
		shooter.muzzle = new GameObject("Muzzle", typeof(ParticleSystem)).transform;
		shooter.clipShell = new GameObject("Clip").transform;
		shooter.weaponcamera = new GameObject("Weapon Camera", typeof(Camera)).GetComponent<Camera>();
		shooter.rayfirer = new GameObject("Rayfirer", typeof(raycastfire)).transform;
		GameObject body = new GameObject("Target", typeof(BoxCollider), typeof(Rigidbody), typeof(playercontroller));
		body.transform.position = new Vector3(0f, 0f, 10f);
		body.transform.localScale = new Vector3(2f, 2f, 1f);
		target = body.GetComponent<playercontroller>();
		target.enabled = false;
		return shooter;
	}

	static AnimationClip Clip(Animation clips, string name, float length)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length };
		clips.AddClip(clip, name);
		return clip;
	}

	static void Press(string button)
	{
		Input.SetButton(button, true);
		Engine.Run(0.02f);
		Input.SetButton(button, false);
	}

	[Fact]
	public void FiringSpendsARoundEjectsAShellAndTheRayHitsWithinRange()
	{
		genericShooter shooter = Weapon(out playercontroller target);
		Engine.Run(0.3f);
		Press("Fire1");
		// One shot takes the magazine from 20 to 19, emits one muzzle particle, spawns a shell
		// clone, leaves the target at 50 hitpoints and pushes it along z with more than 400.
		Assert.Equal(19, shooter.currentammo);
		Assert.Equal(1, shooter.muzzle.GetComponent<ParticleSystem>().particleCount);
		Assert.NotNull(GameObject.Find("Shell(Clone)"));
		Assert.Equal(50f, target.hitpoints);
		Assert.True(target.GetComponent<Rigidbody>().totalForce.z > 400f);

		// At 150 ahead the target is out of reach: the round is spent but hitpoints stay at 50.
		target.transform.position = new Vector3(0f, 0f, 150f);
		Engine.Run(0.2f);
		Press("Fire1");
		Assert.Equal(18, shooter.currentammo);
		Assert.Equal(50f, target.hitpoints);

		shooter.speed = 5f;
		shooter.retractPos = new Vector3(0f, -0.5f, 0f);
		// At speed 5 the retract reaches y -0.5 within 0.2 s, and a press while retracted spends
		// nothing.
		shooter.gameObject.SendMessage("doRetract");
		Engine.Run(0.2f);
		Assert.Equal(-0.5f, shooter.transform.localPosition.y, 3);
		Press("Fire1");
		Assert.Equal(18, shooter.currentammo);
	}

	[Fact]
	public void AimingNarrowsTheViewsAndTheSpreadAndStopsRunning()
	{
		genericShooter shooter = Weapon(out playercontroller target);
		raycastfire rays = shooter.rayfirer.GetComponent<raycastfire>();
		Engine.Run(0.3f);
		Press("Fire1");
		// The ray takes the shooter's spread at the moment of firing: spreadNormal unaimed,
		// spreadAim after a second of Fire3.
		Assert.Equal(shooter.spreadNormal, rays.inaccuracy);
		Input.SetButton("Fire3", true);
		Engine.Run(1f);
		Assert.Equal(shooter.spreadAim, shooter.inaccuracy);
		Press("Fire1");
		Assert.Equal(shooter.spreadAim, rays.inaccuracy);
		// The ranges only require both views narrowed below the default 60 degrees, not a finished
		// blend.
		Assert.InRange(Camera.main.fieldOfView, 45f, 59f);
		Assert.InRange(shooter.weaponcamera.fieldOfView, 20f, 59f);
		Assert.False(shooter.player.GetComponent<playercontroller>().canrun);
		Assert.True(shooter.GetComponent<weaponSway>().doaim);
		Input.SetButton("Fire3", false);
		Engine.Run(0.02f);
		// Releasing Fire3 returns the spread to spreadNormal within one step.
		Assert.Equal(shooter.spreadNormal, shooter.inaccuracy);
	}

	[Fact]
	public void AnEmptyMagazineReloadsFromTheReserveThenOnlyClicks()
	{
		genericShooter shooter = Weapon(out playercontroller target);
		shooter.currentammo = 0;
		shooter.ammo = 5;
		Engine.Run(0.3f);
		// Within 0.3 s the empty magazine takes all 5 reserve rounds; once both are empty, a press
		// plays the empty sound and leaves 0.
		Assert.Equal(5, shooter.currentammo);
		Assert.Equal(0, shooter.ammo);
		shooter.currentammo = 0;
		Engine.Run(1.1f);
		Assert.False(shooter.myAudioSource.isPlaying);
		Press("Fire1");
		Assert.True(shooter.myAudioSource.isPlaying);
		Assert.Equal(0, shooter.currentammo);
	}

	[Fact]
	public void PlayerWalksRunsJumpsFallsAndDies()
	{
		GameObject view = new GameObject("Camera");
		view.transform.localEulerAngles = new Vector3(20f, 90f, 0f);
		GameObject body = new GameObject("Player", typeof(CharacterController), typeof(AudioSource), typeof(playercontroller));
		playercontroller player = body.GetComponent<playercontroller>();
		player.mycamera = view.transform;
		player.weaponRoot = new GameObject("Weapon Root", typeof(Animator)).transform;
		player.myAudioSource = body.GetComponent<AudioSource>();
		player.footSounds = new[] { new AudioClip { length = 0.3f } };
		Input.SetAxis("Vertical", 1f);
		Engine.Run(1f);
		// With the camera yawed 90 degrees the walk runs along x only, pitch ignored: 4 units in 1
		// s walking, then 8 more in the next second running.
		Assert.Equal(4f, body.transform.position.x, 1);
		Assert.Equal(0f, body.transform.position.z, 3);
		Assert.NotNull(player.myAudioSource.clip);
		Input.SetButton("Fire2", true);
		Engine.Run(1f);
		Assert.Equal(12f, body.transform.position.x, 1);
		Assert.True(player.running);

		Input.SetButton("Jump", true);
		// A held Jump lifts the player above 0.05 within 0.06 s, and after release it is back on y
		// 0 within 1 s.
		Engine.Run(0.06f);
		Assert.True(body.transform.position.y > 0.05f);
		Input.SetButton("Jump", false);
		Engine.Run(1f);
		Assert.Equal(0f, body.transform.position.y);
		// A long fall lands; walking off a 1 m ledge afterwards starts falling from rest.
		body.transform.position = new Vector3(0f, 20f, 0f);
		Engine.Run(2f);
		body.transform.position = new Vector3(0f, 1f, 0f);
		// Requiring less than 0.5 of drop in 0.1 s tells a start from rest apart from one still
		// carrying the 20 m fall's speed.
		Engine.Run(0.1f);
		Assert.True(body.transform.position.y > 0.5f);

		// Damage of 100 destroys the player within one step.
		body.SendMessage("Damage", 100f);
		Engine.Run(0.02f);
		Assert.False(body);
	}

	[Fact]
	public void PlayerYawFollowsTheMouseSlowerWhileAiming()
	{
		GameObject body = new GameObject("Player", typeof(playerrotate));
		Input.SetAxis("Mouse X", 1f);
		Engine.Run(0.02f);
		// A Mouse X of 1 turns 6 degrees in one 0.02 s step, but only 2 more while Fire3 is held,
		// a third of the rate.
		Assert.Equal(6f, body.transform.localEulerAngles.y, 3);
		Input.SetButton("Fire3", true);
		Engine.Run(0.02f);
		Assert.Equal(8f, body.transform.localEulerAngles.y, 3);
	}

	[Fact]
	public void WeaponSwaysAgainstACameraTurnWithinItsLimit()
	{
		GameObject view = new GameObject("Camera");
		weaponSway sway = new GameObject("Weapon", typeof(weaponSway)).GetComponent<weaponSway>();
		sway.myCamera = view.transform;
		Engine.Run(0.02f);
		view.transform.Rotate(0f, 30f, 0f);
		Engine.Run(0.02f);
		// A 30 degree camera turn gives a Ytilt of 15 and turns the weapon against it, to a yaw
		// from 345 to 359.9; the same turn while aiming gives 2.5.
		Assert.Equal(15f, sway.Ytilt);
		Assert.InRange(sway.transform.localEulerAngles.y, 345f, 359.9f);
		sway.doaim = true;
		view.transform.Rotate(0f, 30f, 0f);
		Engine.Run(0.02f);
		Assert.Equal(2.5f, sway.Ytilt);
	}

	[Fact]
	public void ShellClinksUnlessASoundPlaysAndGoesAfterItsTime()
	{
		GameObject casing = new GameObject("Shell", typeof(AudioSource), typeof(shell));
		shell script = casing.GetComponent<shell>();
		AudioSource source = script.myAudioSource = casing.GetComponent<AudioSource>();
		AudioClip clink = new AudioClip { length = 1f }, ring = new AudioClip { length = 0.5f };
		script.shellsounds = new[] { clink };
		source.clip = ring;
		source.Play();
		Engine.Run(0.02f);
		// A collision while a clip still plays keeps that clip; after it ends, the next collision
		// swaps in a shell sound and plays it.
		casing.SendMessage("OnCollisionEnter", new Collision());
		Assert.Same(ring, source.clip);
		Engine.Run(1f);
		casing.SendMessage("OnCollisionEnter", new Collision());
		Assert.Same(clink, source.clip);
		Assert.True(source.isPlaying);
		// The casing is still alive 1.92 s after creation and gone by 2.12 s.
		Engine.Run(0.9f);
		Assert.True(casing);
		Engine.Run(0.2f);
		Assert.False(casing);
	}
}
