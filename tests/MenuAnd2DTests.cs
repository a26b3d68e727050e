/*
 * Checks menu helpers and the 2D platformer pieces in the bare test scene. Each test builds its
 * objects by hand, feeds input through Input or delivers trigger messages with SendMessage, and
 * then reads the scene name, animation state, scale, velocity or force.
 */
using UnityEngine;
using UnityStandardAssets._2D;
using Xunit;

public class MenuAnd2DTests : SceneTest
{
	[Fact]
	public void GBLoadsTheSplashAfterFiveSeconds()
	{
		new GameObject("Splash Timer", typeof(GB));
		Engine.Run(4.9f);
		Assert.Equal("Test", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("Splash", Application.loadedLevelName);
	}

	[Fact]
	public void MenuSoldierAimsAndIdlesInTurn()
	{
		GameObject soldier = new GameObject("Soldier");
		Animation clips = soldier.AddComponent<Animation>();
		clips.AddClip(new AnimationClip { length = 1f }, "StandingAim");
		clips.AddClip(new AnimationClip { length = 1f }, "Idle");
		soldier.AddComponent<SoldierMainMenu>();
		// The first StandingAim starts between 14.96 and 15.06 s, Idle follows within 2 s, and
		// StandingAim returns within 12 s more.
		Engine.Run(14.96f);
		Assert.False(clips.isPlaying);
		Engine.Run(0.1f);
		Assert.True(clips.IsPlaying("StandingAim"));
		Engine.Run(2f);
		Assert.True(clips.IsPlaying("Idle"));
		Engine.Run(12f);
		Assert.True(clips.IsPlaying("StandingAim"));
	}

	[Fact]
	public void LevelWheelHighlightsWhileThePointerIsIn()
	{
		GameObject marker = new GameObject("Level 1", typeof(col));
		Collider pointer = new GameObject("Pointer", typeof(BoxCollider)) { tag = "ttr" }.GetComponent<Collider>();
		marker.SendMessage("OnTriggerEnter", new GameObject("Other", typeof(BoxCollider)).GetComponent<Collider>());
		Assert.False(LevelSelection.flag);
		// An untagged collider is ignored; the ttr-tagged pointer sets the flag and scales x to 3,
		// and its exit clears the flag but leaves x at 2, not the starting 1.
		Assert.Equal(1f, marker.transform.localScale.x);
		marker.SendMessage("OnTriggerEnter", pointer);
		Assert.True(LevelSelection.flag);
		Assert.Equal(3f, marker.transform.localScale.x);
		marker.SendMessage("OnTriggerExit", pointer);
		Assert.False(LevelSelection.flag);
		Assert.Equal(2f, marker.transform.localScale.x);
	}

	[Fact]
	public void PlatformerRunsCrouchesFacesAndJumpsOncePerPress()
	{
		GameObject hero = new GameObject("Hero", typeof(Rigidbody2D), typeof(PlatformerCharacter2D), typeof(Platformer2DUserControl));
		Rigidbody2D body = hero.GetComponent<Rigidbody2D>();
		Input.SetAxis("Horizontal", -1f);
		Engine.Run(0.02f);
		// Full left gives a velocity of -10 and flips x scale to -1; crouching cuts it to -3.6, a
		// factor of 0.36.
		Assert.Equal(-10f, body.velocity.x);
		Assert.Equal(-1f, hero.transform.localScale.x);
		Input.SetKey(KeyCode.LeftControl, true);
		Engine.Run(0.02f);
		Assert.Equal(-3.6f, body.velocity.x, 4);
		Input.SetButton("Jump", true);
		Engine.Run(0.2f);
		// Holding Jump across 0.2 s adds 400 in y once, not 400 for every step.
		Assert.Equal(400f, body.totalForce.y);
	}

	[Fact]
	public void RestarterReloadsTheSceneForThePlayerOnly()
	{
		GameObject restarter = new GameObject("Restarter", typeof(Restarter));
		restarter.SendMessage("OnTriggerEnter2D", new GameObject("Crate", typeof(Collider2D)).GetComponent<Collider2D>());
		// A destroyed object tests false, so the untagged crate leaves the restarter standing,
		// while the Player-tagged hero destroys it and reloads Test.
		Assert.True(restarter);
		restarter.SendMessage("OnTriggerEnter2D", new GameObject("Hero", typeof(Collider2D)) { tag = "Player" }.GetComponent<Collider2D>());
		Assert.False(restarter);
		Assert.Equal("Test", Application.loadedLevelName);
	}
}
