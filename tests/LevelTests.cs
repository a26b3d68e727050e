/*
 * Drives the level scene end to end: each test writes the Level and GunSelection prefs, builds
 * through Play, advances time with Engine.Run and reads back canvas children, person markers,
 * animator flags, texts and the loaded scene. The helper properties repeat their name lookups on
 * each access, so they reach the objects of the current build. GameOver checks the outcome:
 * condition 1 after the last culprit dies, 2 after a timeout, an attack or an escape.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level scene as the example builds it: the chosen level's children are 0 its intro camera,
/// 1 the culprit, 2 its victim, 3 an innocent about 11 degrees right, 4 a wall.
/// </summary>
public class LevelTests : SceneTest
{
	/// <summary>
	/// Both prefs are written before Build runs; the returned transform is the chosen level, whose
	/// children the tests index as the class summary lists.
	/// </summary>
	static Transform Play(int level, int gun = 1)
	{
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("GunSelection", gun);
		return Level3Scene.Build();
	}

	/// <summary>
	/// GameObject.Find sees only active objects and runs on every access, so once Restart reloads
	/// the scene these properties throw until Play builds again.
	/// </summary>
	static Transform Canvas { get { return GameObject.Find("Canvas").transform; } }
	static GameObject Camera { get { return GameObject.Find("Main Camera"); } }
	static SniperControl Sniper { get { return Camera.GetComponent<SniperControl>(); } }

	static bool On(int canvasChild)
	{
		return Canvas.GetChild(canvasChild).gameObject.activeSelf;
	}

	/// <summary>
	/// Joins the text of every active Text under the child in hierarchy order, so a title and a
	/// line come back as "Mission Complete|All the cullprits are dead".
	/// </summary>
	static string Texts(int canvasChild)
	{
		return string.Join("|", Canvas.GetChild(canvasChild).GetComponentsInChildren<Text>().Select(text => text.text));
	}

	/// <summary>
	/// The marker is the person's second-to-last child; the last child is the one the culprit's
	/// death turns on.
	/// </summary>
	static bool Marked(Transform person)
	{
		return person.GetChild(person.childCount - 2).gameObject.activeSelf;
	}

	/// <summary>
	/// A dot product above 0.999 allows about 2.6 degrees between the person's forward and the
	/// direction to the point.
	/// </summary>
	static bool Faces(Transform person, Transform point)
	{
		return Vector3.Dot(person.forward, (point.position - person.position).normalized) > 0.999f;
	}

	static void GameOver(int condition)
	{
		Assert.Equal("GameOver", Application.loadedLevelName);
		Assert.Equal(condition, PlayerPrefs.GetInt("Condition"));
	}

	static void Fire()
	{
		Sniper.FireMomentDown();
		Engine.Run(0.02f);
		Sniper.FireMomentUp();
	}

	[Fact]
	public void ContractKillerTurnsOnTheLevelAndGunAndPlacesTheRigShowingTheTipOnce()
	{
		Play(5, 2);
		Engine.Run(0.02f);
		Transform rig = GameObject.Find("Sniper").transform;
		Transform levels = GameObject.Find("Levels").transform;
		// Level 5 lights only child 4 of the first fifteen, so level n maps to child n - 1; gun 2
		// lights only child 2 among indices 1 to 3 of the rig's fourth child.
		Assert.Equal(new[] { 4 }, Enumerable.Range(0, 15).Where(i => levels.GetChild(i).gameObject.activeSelf));
		Assert.Equal(new[] { 2 }, Enumerable.Range(1, 3).Where(i => rig.GetChild(3).GetChild(i).gameObject.activeSelf));
		Assert.Equal(128.76f, rig.position.x, 3);
		Assert.Equal(295.4f, rig.eulerAngles.y, 2);
		// The tip, canvas child 7, shows on the first build only; the second build in the same
		// test, with no reset between, keeps it off.
		Assert.True(On(7));
		Play(5, 2);
		Engine.Run(0.02f);
		Assert.False(On(7));
	}

	[Fact]
	public void TheLevelClockEndsTheLevelAtItsLimit()
	{
		Transform level = Play(3);
		level.GetChild(1).GetChild(3).GetChild(0).localScale = Vector3.zero;
		// The limit lies between 39.9 and 40.1 s: the level is still loaded after 39.9 s, and 0.2
		// s later GameOver has loaded with condition 2.
		Engine.Run(39.9f);
		Assert.Equal("Level3", Application.loadedLevelName);
		Engine.Run(0.2f);
		GameOver(2);
	}

	[Theory]
	[InlineData(1, 3)]
	[InlineData(2, 5)]
	public void LevelsOneAndTwoShowTheirIntroForSixSeconds(int level, int intro)
	{
		Transform crowd = Play(level);
		Engine.Run(0.02f);
		// The intro panel shows instead of canvas child 1 until just past 6 s, when they swap and
		// the intro camera, child 0, goes off.
		Assert.True(On(intro));
		Assert.False(On(1));
		Engine.Run(6f);
		Assert.False(On(intro));
		Assert.True(On(1));
		Assert.False(crowd.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void TheScopeComesUpOnTheGunsAimEventAndGoesDownAgain()
	{
		Play(5, 2);
		Engine.Run(0.02f);
		GameObject gun = Sniper.fPS2;
		Animator rig = GameObject.Find("Sniper").GetComponent<Animator>();
		Sniper.SwitchControl();
		// SwitchControl only sets the Aiming flags; the view is checked after the gun's AimMoment,
		// which gives 10 degrees with overlays 0 and 2 on, and on the second round 60 degrees with
		// them off.
		Assert.True(rig.GetBool("Aiming"));
		Assert.True(gun.GetComponent<FPS1>().anim.GetBool("Aiming"));
		gun.SendMessage("AimMoment");
		Assert.Equal(10f, Camera.GetComponent<Camera>().fieldOfView);
		Assert.True(On(0) && On(2));
		Assert.False(rig.transform.GetChild(0).gameObject.activeSelf);
		Sniper.SwitchControl();
		gun.SendMessage("AimMoment");
		Assert.False(gun.GetComponent<FPS1>().anim.GetBool("Aiming"));
		Assert.Equal(60f, Camera.GetComponent<Camera>().fieldOfView);
		Assert.False(On(0) || On(2));
		Assert.True(rig.transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void FiringDucksTheHeavyTagsForSevenSecondsAndMakesABullet()
	{
		Transform level = Play(3);
		Engine.Run(0.02f);
		// A 30 degree left turn aims away from both the culprit straight ahead and the innocent 11
		// degrees right, so the shot hits no one.
		Camera.transform.localRotation = Quaternion.Euler(0f, -30f, 0f);
		Fire();
		// FireButton reads 1 only while the button is held across a step; after a full press it is
		// back to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("FireButton"));
		Sniper.FireMomentDown();
		Engine.Run(0.02f);
		Assert.Equal(1, PlayerPrefs.GetInt("FireButton"));
		Sniper.FireMomentUp();
		// The culprit and the innocent get Working and the victim does not; the culprit's flag
		// clears within 7 s.
		Assert.Equal(new[] { true, false, true }, new[] { 1, 2, 3 }.Select(i => level.GetChild(i).GetComponent<Animator>().GetBool("Working")));
		Assert.NotNull(GameObject.Find("Bullet(Clone)"));
		Engine.Run(7f);
		Assert.False(level.GetChild(1).GetComponent<Animator>().GetBool("Working"));
	}

	[Fact]
	public void ShotsKillWhoIsAimedAtAndTheLastCulpritWinsTheLevel()
	{
		Transform level = Play(3);
		Transform culprit = level.GetChild(1), innocent = level.GetChild(3);
		Engine.Run(0.02f);
		Assert.True(Marked(culprit));
		PlayerPrefs.SetFloat("xaxis", 1f);
		// An xaxis of 1 held for 1.14 s turns the camera 11.4 degrees, 10 degrees per second, onto
		// the innocent, and the marker moves with the aim.
		Engine.Run(1.14f);
		PlayerPrefs.SetFloat("xaxis", 0f);
		Assert.Equal(11.4f, Camera.transform.localEulerAngles.y, 1);
		Assert.Same(innocent.gameObject, Camera.GetComponent<AimPoint>().currentEnemy);
		Assert.False(Marked(culprit));
		Assert.True(Marked(innocent));
		Fire();
		Assert.True(innocent.GetComponent<Controler>().isDead);
		// The innocent's death leaves the first number at 1; only the culprit's death drops it to
		// 0.
		Assert.Equal("1|/1", Texts(14));

		// One step after facing ahead again lets the aim settle on the culprit before the shot.
		Camera.transform.localRotation = Quaternion.identity;
		Engine.Run(0.02f);
		Fire();
		Assert.True(culprit.GetComponent<Controler>().isDead);
		Assert.True(culprit.GetChild(culprit.childCount - 1).gameObject.activeSelf);
		Assert.Equal("0|/1", Texts(14));
		// The result text shows within 2 s of the last culprit's death, and GameOver follows 3 s
		// later with condition 1.
		Engine.Run(2f);
		Assert.Equal("Mission Complete|All the cullprits are dead", Texts(4));
		Engine.Run(3f);
		GameOver(1);
	}

	[Fact]
	public void MarkersStayOffTargetOnLevelOne()
	{
		Transform level = Play(1);
		Engine.Run(0.02f);
		Camera.transform.localRotation = Quaternion.Euler(0f, -30f, 0f);
		Engine.Run(0.04f);
		// On level 1, turning away selects no enemy and leaves the culprit's marker on, unlike
		// level 3, where the marker follows the aim.
		Assert.Null(Camera.GetComponent<AimPoint>().currentEnemy);
		Assert.True(Marked(level.GetChild(1)));
	}

	[Fact]
	public void PauseStopsTheClockAndSoundIsKeptOnResume()
	{
		Play(3);
		Engine.Run(0.02f);
		Image icon = Canvas.GetChild(13).GetChild(3).GetComponent<Image>();
		Sniper.Pause();
		// Time.time is scaled time, so its standing still over 1 s of running shows the pause
		// froze the clock.
		float paused = Time.time;
		Engine.Run(1f);
		Assert.Equal(paused, Time.time);
		Assert.True(On(6) && On(13) && !On(14));
		Assert.Equal(1, PlayerPrefs.GetInt("ACU"));
		Assert.Equal("01-08", icon.overrideSprite.name);
		Sniper.Sound();
		Assert.Equal("01-02", icon.overrideSprite.name);
		Sniper.Resume();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(!On(6) && !On(13) && On(14));
		// The Sound press made while paused survives Resume; a second Sound unmutes and restores
		// the icon.
		Assert.True(AudioListener.pause);
		Sniper.Sound();
		Assert.False(AudioListener.pause);
		Assert.Equal("01-08", icon.overrideSprite.name);
	}

	[Fact]
	public void RestartAndMainMenuResetTheLevelAndLoadTheirScenes()
	{
		Play(3);
		Engine.Run(0.02f);
		Sniper.Pause();
		Sniper.Restart();
		Assert.Equal("Level3", Application.loadedLevelName);
		// Reloading drops what Build made, so Play has to run again before MainMenu; Restart and
		// MainMenu each leave Controler.cullprit at 0.
		Assert.Null(GameObject.Find("Canvas"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, Controler.cullprit);
		Play(3);
		Engine.Run(0.02f);
		Sniper.MainMenu();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(0, Controler.cullprit);
	}

	[Fact]
	public void TheFirstAttackOnTheTimerStopsTheOthersAndFailsTheLevel()
	{
		Transform level = Play(1);
		// With this scale and a suspect on the innocent, the count reads 2 of 2.
		level.GetChild(3).GetChild(3).GetChild(0).localScale = Vector3.one;
		level.GetChild(3).GetComponent<Controler>().suspect = level.GetChild(2).gameObject;
		Engine.Run(0.02f);
		Assert.Equal("2|/2", Texts(14));
		Transform recording = GameObject.Find("RecordingCamera").transform.GetChild(0);
		// The level 1 timer fires between 69.9 and 70.1 s: recording starts, canvas children 0 to
		// 2 go off, and only one of the two gets Attack Hand.
		Engine.Run(69.9f);
		Assert.False(recording.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.True(recording.gameObject.activeSelf);
		Assert.False(On(0) || On(1) || On(2));
		Assert.Single(new[] { 1, 3 }, i => level.GetChild(i).GetComponent<Animator>().GetBool("Attack Hand"));
		Engine.Run(5f);
		GameOver(2);
	}

	[Fact]
	public void OnlyAHeavyAttackerKillsItsVictim()
	{
		Transform level = Play(3);
		Engine.Run(0.02f);
		Controler victim = level.GetChild(2).GetComponent<Controler>();
		// The victim's own AttackMomet spares it; the culprit's kills it, and the fail text
		// follows within 2 s.
		victim.gameObject.SendMessage("AttackMomet");
		Assert.False(victim.isDead);
		level.GetChild(1).gameObject.SendMessage("AttackMomet");
		Assert.True(victim.isDead);
		Engine.Run(2f);
		Assert.Equal("Mission Fail|A crime has been committed", Texts(4));
	}

	[Fact]
	public void AWalkerFollowsItsWaypointsAndEscapes()
	{
		Transform level = Play(3);
		// The waypoints sit in the level's local space, and each is tagged and has a collider so
		// it can be passed to OnTriggerEnter.
		Transform path = new GameObject("Path").transform;
		path.SetParent(level, false);
		foreach (Vector3 place in new[] { new Vector3(10f, 0f, 60f), new Vector3(20f, 0f, 60f), new Vector3(20f, 0f, 70f), new Vector3(10f, 0f, 70f), new Vector3(10f, 0f, 80f) })
		{
			GameObject point = new GameObject("Waypoint", typeof(BoxCollider)) { tag = "WayPoints" };
			point.transform.SetParent(path, false);
			point.transform.localPosition = place;
		}
		Controler walker = level.GetChild(3).GetComponent<Controler>();
		walker.move = true;
		walker.waypoints = path;
		Engine.Run(0.02f);
		Animator body = walker.GetComponent<Animator>();
		// Run is 0.2 while heading for the first two waypoints and 0.7 after the second; each
		// reached waypoint is deactivated and the walker turns to the next.
		Assert.Equal(0.2f, body.GetFloat("Run"));
		Assert.True(Faces(walker.transform, path.GetChild(0)));
		walker.gameObject.SendMessage("OnTriggerEnter", path.GetChild(0).GetComponent<Collider>());
		Assert.False(path.GetChild(0).gameObject.activeSelf);
		Assert.True(Faces(walker.transform, path.GetChild(1)));
		Assert.Equal(0.2f, body.GetFloat("Run"));
		walker.gameObject.SendMessage("OnTriggerEnter", path.GetChild(1).GetComponent<Collider>());
		Assert.Equal(0.7f, body.GetFloat("Run"));

		// The Escape collider ends the level: canvas children 0 to 2 go off, the fail text shows
		// within 4.02 s, and GameOver follows 1 s later.
		walker.gameObject.SendMessage("OnTriggerEnter", new GameObject("Escape", typeof(BoxCollider)).GetComponent<Collider>());
		Assert.False(On(0) || On(1) || On(2));
		Engine.Run(4.02f);
		Assert.Equal("Mission Fail|Pirsoner just escaped from prison", Texts(4));
		Engine.Run(1f);
		GameOver(2);
	}

	[Fact]
	public void APersonEnteringTheTriggerBecomesTheSuspectOutsideTheMenu()
	{
		Transform level = Play(3);
		GameObject trigger = level.GetChild(1).GetChild(0).gameObject;
		Controler culprit = level.GetChild(1).GetComponent<Controler>();
		// A wall entering leaves the suspect at the victim, while the innocent entering becomes
		// the suspect.
		trigger.SendMessage("OnTriggerEnter", level.GetChild(4).GetComponent<Collider>());
		Assert.Same(level.GetChild(2).gameObject, culprit.suspect);
		trigger.SendMessage("OnTriggerEnter", level.GetChild(3).GetComponent<Collider>());
		Assert.Same(level.GetChild(3).gameObject, culprit.suspect);

		// In MainMenu, a Farmer-tagged collider entering a fresh trigger sets no suspect.
		Application.LoadLevel("MainMenu");
		GameObject person = new GameObject("Person", typeof(Controler));
		trigger = new GameObject("Trigger", typeof(Trigger));
		trigger.transform.SetParent(person.transform, false);
		trigger.SendMessage("OnTriggerEnter", new GameObject("Farmer", typeof(BoxCollider)) { tag = "Farmer" }.GetComponent<Collider>());
		Assert.Null(person.GetComponent<Controler>().suspect);
	}

	[Fact]
	public void APersonAtTheEscapeDoorOpensItAndStartsTheRecording()
	{
		Transform level = Play(3);
		// A wall at the door changes nothing; the innocent at the door activates Open and the
		// recording camera's child.
		GameObject door = new GameObject("Escape Door", typeof(EscapeDoor));
		GameObject open = new GameObject("Open");
		open.transform.SetParent(door.transform, false);
		open.SetActive(false);
		Engine.Run(0.02f);
		Transform recording = GameObject.Find("RecordingCamera").transform.GetChild(0);
		door.SendMessage("OnTriggerEnter", level.GetChild(4).GetComponent<Collider>());
		Assert.False(open.activeSelf || recording.gameObject.activeSelf);
		door.SendMessage("OnTriggerEnter", level.GetChild(3).GetComponent<Collider>());
		Assert.True(open.activeSelf && recording.gameObject.activeSelf);
	}
}
