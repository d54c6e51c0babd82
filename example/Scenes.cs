// The start's scenes: builds each scene's objects in code, as its scene file would, with the public
// fields wired as the inspector would, and reads the commands that pass a player's input to them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>Build order, which Application.loadedLevel and LoadLevel by index use.</summary>
	public static readonly string[] Order = new[] { "Splash", "MainMenu" }.Concat(Enumerable.Range(1, 10).Select(n => "Level" + n)).ToArray();

	/// <summary>Sets the activity stand-in from the words reward, order and channel=NAME, then loads the named scene, Splash unless named.</summary>
	public static void Begin(params string[] words)
	{
		// Any word that is not a setting names the start scene, so with several the last one wins.
		UnityPlayerActivity activity = new UnityPlayerActivity();
		string first = "Splash";
		foreach (string word in words)
		{
			if (word == "reward")
				activity.reward = true;
			else if (word == "order")
				activity.order = true;
			else if (word.StartsWith("channel="))
				activity.channel = word.Substring("channel=".Length);
			else
				first = word;
		}
		// Kept in AndroidJavaObject's shared static table under the class name plus field name,
		// where scripts read it back with GetStatic.
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").SetStatic("currentActivity", new AndroidJavaObject(activity));
		// Both must be set before Load, which checks the name against scenes and then calls build.
		Engine.scenes = Order;
		Engine.build = Build;
		Engine.Load(first);
	}

	/// <summary>One command: frames N, key NAME, load NAME, show, or OBJECT.METHOD [ARG].</summary>
	public static void Command(string line)
	{
		// Splits into at most two pieces: "Player.Heal 5" gives "Player.Heal" and "5", and the
		// argument may itself hold spaces; a bare word leaves arg null.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : null;
		switch (words[0])
		{
			case "":
				break;
			case "frames":
				// A zero or negative count runs no frame.
				for (int i = int.Parse(arg); i > 0; i--)
					Engine.Frame();
				break;
			case "key":
				// The key lasts for the next frame only, because Frame clears keyDown after the
				// Updates.
				Engine.keyDown = Enum.Parse<KeyCode>(arg);
				break;
			case "load":
				Engine.Load(arg);
				break;
			case "show":
				Show();
				break;
			default:
				// "mmManager.OnClick" sends OnClick to the first object named mmManager, and arg
				// is converted to the method's parameter type.
				string[] target = words[0].Split('.');
				Engine.Send(target[0], target[1], arg);
				break;
		}
	}

	static void Build(string name)
	{
		if (name == "Splash")
		{
			Obj("SplashCode").AddComponent<SplashCode>();
			return;
		}
		// Every scene except Splash gets this object, and AudioManager's Awake takes the
		// AudioSource from the same object.
		GameObject audio = Obj("AudioManager");
		audio.AddComponent<AudioSource>();
		AudioManager am = audio.AddComponent<AudioManager>();
		am.buttonClick = new AudioClip { name = "click" };
		am.gameComplete = new AudioClip { name = "complete" };
		am.gameFail = new AudioClip { name = "fail" };
		if (name == "MainMenu")
		{
			mmManager mm = Obj("mmManager").AddComponent<mmManager>();
			mm.mPanel = Obj("mPanel");
			mm.wPanel = Obj("wPanel", false);
			mm.lPanel = Obj("lPanel", false);
			mm.Loading = Obj("Loading", false);
			mm.exitPanel = Obj("exitPanel", false);
			mm.sound_on = Obj("sound_on");
			mm.sound_off = Obj("sound_off");
			mm.ad_btn = Obj("ad_btn");
			mm.kf = Obj("kf");
			mm.moreBtn = Obj("moreBtn");
			mm.ys = Obj("ys");
			WeaponManager wm = Obj("WeaponManager").AddComponent<WeaponManager>();
			// Only Weapon1 starts active.
			wm.Weapon = Enumerable.Range(1, 4).Select(n => Obj("Weapon" + n, n == 1)).ToArray();
			wm.lockButton = Enumerable.Range(1, 4).Select(n => Obj("Lock" + n)).ToArray();
			wm.cashtxt = Enumerable.Range(1, 4).Select(n => Obj("Price" + n).AddComponent<Text>()).ToArray();
			wm.nextbutton = Obj("nextbutton");
			GameObject cash = Obj("CashCalculate");
			cash.AddComponent<CashCalculate>().txt = cash.AddComponent<Text>();
			Obj("admanager").AddComponent<admanager>();
			return;
		}
		GameController gc = Obj("GameController").AddComponent<GameController>();
		gc.mainPanel = Obj("mainPanel");
		gc.pausePanel = Obj("pausePanel", false);
		gc.gFailPanel = Obj("gFailPanel", false);
		gc.gCompletePanel = Obj("gCompletePanel", false);
		gc.addHpPanel = Obj("addHpPanel", false);
		gc.sound_on = Obj("sound_on");
		gc.sound_off = Obj("sound_off");
		// "Level3" gives 3, so this reads Constant.timeArr[2].
		gc.totalTime = Constant.timeArr[int.Parse(name.Substring("Level".Length)) - 1];
		GameObject player = Obj("FPS Player");
		player.AddComponent<FPSPlayer>();
		player.AddComponent<InputControl>();
		GameObject camera = Obj("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraControl>().playerObj = player;
		Obj("MobileInput").AddComponent<MobileInput>();
	}

	/// <summary>
	/// The GameObject constructor adds the object to Engine.objects; an inactive one is skipped by
	/// Behaviours and Find.
	/// </summary>
	static GameObject Obj(string name, bool active = true)
	{
		GameObject o = new GameObject(name);
		o.SetActive(active);
		return o;
	}

	/// <summary>The scene, each object with its components' plain public fields, and every saved value.</summary>
	static void Show()
	{
		Console.WriteLine("scene " + Engine.scene + ", timeScale " + Time.timeScale + ", volume " + AudioListener.volume);
		foreach (GameObject o in Engine.objects)
			Console.WriteLine((o.activeSelf ? "  on  " : "  off ") + o.name + string.Concat(o.components.SelectMany(c => c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
				.Where(f => f.FieldType.IsPrimitive || f.FieldType == typeof(string)).Select(f => " " + f.Name + "=" + f.GetValue(c)))));
		// PlayerPrefs is a SortedDictionary, so the keys print in sorted order.
		Console.WriteLine("saved " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
	}
}
