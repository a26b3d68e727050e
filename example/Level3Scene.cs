using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the "Level3" scene in code, as Unity would load it, in the layout the scripts look up.
/// "Levels" hangs under the rig, so that wherever ContractKiller places and turns the rig, the
/// chosen level's crowd stands ahead of the scope: children 1 to 4 of that level are a culprit
/// (straight ahead), its victim beside it, an innocent about 11 degrees to the right, and a wall.
/// </summary>
public static class Level3Scene
{
	public static Transform Build()
	{
		Application.LoadLevel("Level3");
		Transform canvas = Add("Canvas", null).transform;
		for (int i = 0; i < 16; i++)
			Add("Panel " + i, canvas).SetActive(i == 1 || i == 14);
		canvas.GetChild(1).gameObject.AddComponent<Image>();
		for (int i = 0; i < 4; i++)
			Add("Button " + i, canvas.GetChild(13), typeof(Image));
		for (int i = 0; i < 2; i++)
		{
			Add("Text " + i, canvas.GetChild(4), typeof(Text));
			Add("Text " + i, canvas.GetChild(14), typeof(Text));
		}
		Add("Recording View", Add("RecordingCamera", null).transform).SetActive(false);

		GameObject rig = Add("Sniper", null, typeof(ContractKiller), typeof(Animator));
		for (int i = 0; i < 3; i++)
			Add("View " + i, rig.transform);
		Transform guns = Add("Guns", rig.transform).transform;
		Add("Arms", guns);
		GameObject camera = Add("Main Camera", rig.transform, typeof(Camera), typeof(AudioSource), typeof(SniperControl), typeof(AimPoint));
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0f, 1.6f, 0f);
		Add("Muzzle", Add("Scope", camera.transform).transform).transform.localPosition = Vector3.forward;
		SniperControl sniper = camera.GetComponent<SniperControl>();
		sniper.fPS1 = Gun(guns);
		sniper.fPS2 = Gun(guns);
		sniper.fPS3 = Gun(guns);
		camera.GetComponent<AimPoint>().speedToRotate = 10f;

		Transform levels = Add("Levels", rig.transform).transform;
		for (int i = 1; i <= 15; i++)
		{
			GameObject level = Add("Level " + i, levels);
			Add("Intro Camera", level.transform);
			level.SetActive(false);
		}
		int chosen = PlayerPrefs.GetInt("Level");
		if (chosen < 1 || chosen > 15)
			return null;
		Transform crowd = levels.GetChild(chosen - 1);
		GameObject culprit = Person("Culprit", "TallGuy", crowd, 0f, 1f);
		GameObject victim = Person("Victim", "ManA", crowd, 2f, 0f);
		Person("Innocent", "FatGuy", crowd, 10f, 0f);
		GameObject wall = Add("Wall", crowd, typeof(BoxCollider));
		wall.transform.localPosition = new Vector3(0f, 0f, 80f);
		wall.transform.localScale = new Vector3(200f, 40f, 1f);
		culprit.transform.GetChild(0).gameObject.SendMessage("OnTriggerEnter", victim.GetComponent<BoxCollider>());
		return crowd;
	}

	static GameObject Add(string name, Transform parent, params Type[] components)
	{
		GameObject obj = new GameObject(name, components);
		obj.transform.SetParent(parent, false);
		return obj;
	}

	static GameObject Gun(Transform guns)
	{
		GameObject gun = Add("Gun " + guns.childCount, guns, typeof(Animator), typeof(FPS1));
		gun.SetActive(false);
		return gun;
	}

	// A person 50 ahead; threat is the x scale of its marker's first child (0.1 and up: a culprit).
	static GameObject Person(string name, string tag, Transform level, float x, float threat)
	{
		GameObject person = Add(name, level, typeof(Animator), typeof(BoxCollider), typeof(Rigidbody), typeof(Controler));
		person.tag = tag;
		person.transform.localPosition = new Vector3(x, 0f, 50f);
		person.GetComponent<BoxCollider>().center = Vector3.up;
		person.GetComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
		Add("Trigger", person.transform, typeof(Trigger));
		Add("IK Face", person.transform);
		Add("IK Belly", person.transform).SetActive(false);
		GameObject marker = Add("Threat Marker", person.transform);
		Add("Threat", marker.transform).transform.localScale = new Vector3(threat, 1f, 1f);
		marker.SetActive(false);
		Add("Corpse", person.transform).SetActive(false);
		return person;
	}
}
