using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the level scene as Unity's host would: the level and gun from the arguments (3 and 1 by
/// default), then a player's input a line each from standard input, and after each line what the
/// screen shows. It also plays the part of the animations: a person whose attack trigger is set
/// reaches the attack's animation event (AttackMomet) a second later.
/// </summary>
public static class Program
{
	static readonly Dictionary<Controler, float> attacks = new Dictionary<Controler, float>();
	static GameObject canvas;
	static SniperControl sniper;

	public static void Main(string[] args)
	{
		PlayerPrefs.SetInt("Level", args.Length > 0 ? int.Parse(args[0]) : 3);
		PlayerPrefs.SetInt("GunSelection", args.Length > 1 ? int.Parse(args[1]) : 1);
		Load();
		Show();
		for (string line; (line = Console.ReadLine()) != null; )
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string command = words.Length > 0 ? words[0] : "";
			if (!sniper && command != "wait")
			{
				Console.WriteLine("no level is playing: only wait works");
				continue;
			}
			try
			{
				Play(command, words);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("commands: turn X Y, wait S, aim, fire, pause, resume, sound, restart, menu");
				continue;
			}
			Ended();
			Show();
		}
	}

	static void Play(string command, string[] words)
	{
		switch (command)
		{
			case "turn":
				float x = float.Parse(words[1]), y = float.Parse(words[2]);
				PlayerPrefs.SetFloat("xaxis", x);
				PlayerPrefs.SetFloat("yaxis", y);
				break;
			case "wait": Wait(float.Parse(words[1])); break;
			case "aim":
				sniper.SwitchControl();
				sniper.transform.parent.GetChild(3).GetChild(PlayerPrefs.GetInt("GunSelection")).gameObject.SendMessage("AimMoment");
				break;
			case "fire":
				sniper.FireMomentDown();
				Wait(0.02f);
				sniper.FireMomentUp();
				break;
			case "pause": sniper.Pause(); break;
			case "resume": sniper.Resume(); break;
			case "sound": sniper.Sound(); break;
			case "restart": sniper.Restart(); break;
			case "menu": sniper.MainMenu(); break;
			default: throw new FormatException();
		}
	}

	static void Load()
	{
		Level3Scene.Build();
		canvas = GameObject.Find("Canvas");
		sniper = GameObject.Find("Main Camera").GetComponent<SniperControl>();
		attacks.Clear();
		Engine.Run(0.02f);
	}

	// Shows the screen too when a dialogue comes up.
	static void Wait(float seconds)
	{
		for (int frames = (int)Math.Round(seconds / 0.02); frames > 0 && canvas; frames--)
		{
			GameObject dialogue = canvas.transform.GetChild(4).gameObject;
			bool shown = dialogue.activeSelf;
			Engine.Run(0.02f);
			if (!shown && dialogue.activeSelf)
				Show();
			foreach (Controler person in canvas ? GameObject.Find("Levels").GetComponentsInChildren<Controler>() : new Controler[0])
			{
				Animator body = person.GetComponent<Animator>();
				if (!attacks.ContainsKey(person) && (body.GetBool("Attack Hand") || body.GetBool("Attack Kick")))
					attacks[person] = Time.time + 1f;
				else if (attacks.TryGetValue(person, out float at) && Time.time >= at)
				{
					attacks[person] = float.MaxValue;
					person.gameObject.SendMessage("AttackMomet");
				}
			}
			Ended();
		}
	}

	// Says which scene the game loaded once the level's scene has ended; a restart builds it again.
	static void Ended()
	{
		if (canvas is null || canvas)
			return;
		canvas = null;
		Console.WriteLine("loaded " + Application.loadedLevelName + ", Condition " + PlayerPrefs.GetInt("Condition"));
		if (Application.loadedLevelName == "Level3")
			Load();
	}

	static void Show()
	{
		string line = string.Format("t {0:F2} | scene {1}", Time.time, Application.loadedLevelName);
		if (canvas)
		{
			Transform panels = canvas.transform;
			GameObject target = sniper.GetComponent<AimPoint>().currentEnemy;
			line += string.Format(" | fov {0} | target {1} | canvas on: {2} | culprits {3}", sniper.GetComponent<Camera>().fieldOfView,
				target ? target.name : "none", string.Join(" ", Enumerable.Range(0, 16).Where(i => panels.GetChild(i).gameObject.activeSelf)), Label(panels.GetChild(14), ""));
			if (panels.GetChild(4).gameObject.activeSelf)
				line += " | dialogue: " + Label(panels.GetChild(4), " - ");
		}
		Console.WriteLine(line);
	}

	static string Label(Transform panel, string between)
	{
		return panel.GetChild(0).GetComponent<Text>().text + between + panel.GetChild(1).GetComponent<Text>().text;
	}
}
