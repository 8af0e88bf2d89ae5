// The start: does the engine's part. It registers the scenes, loads one and runs frames while it
// reads typed commands: frames N, key NAME, click X Y, type TEXT, look, quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string scene = Setup(args);
		Engine.LoadScene(scene);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Execute(line);
	}

	// Reads the options, registers the scenes and returns the one to load first.
	public static string Setup(string[] args)
	{
		string scene = "Intro";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			string value = args[i + 1];
			if (args[i] == "--platform")
				Application.platform = value == "android" ? RuntimePlatform.Android : value == "ios" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.WindowsWebPlayer;
			else if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(value));
			else if (args[i] == "--prefs") PlayerPrefs.path = value;
			else if (args[i] == "--scene") scene = value;
		}
		// The native plugin ships with the Android build.
		if (Application.platform == RuntimePlatform.Android) Type.GetType(typeof(com.ralnozo.rollerpolar.Main).AssemblyQualifiedName);
		// One fixed step a frame, so a press of one frame is seen by the physics.
		Time.fixedDeltaTime = 1f / 60f;
		Engine.AddScene("Intro", Scenes.Intro);
		Engine.AddScene("Game", Scenes.Game);
		return scene;
	}

	public static void Execute(string line)
	{
		string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		string arg = w.Length > 1 ? w[1] : "";
		switch (w[0])
		{
			case "frames":
				for (int i = int.Parse(arg); i > 0 && !Engine.quit; i--) Engine.RunFrame();
				break;
			case "key":
				Input.PressKey(Input.Code(arg));
				Engine.RunFrame();
				break;
			case "click":
				float[] xy = arg.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
				Input.Click(Camera.main.WorldToScreenPoint(new Vector3(xy[0], xy[1], 0)));
				Engine.RunFrame();
				Engine.RunFrame();
				break;
			case "type":
				Input.Type(arg);
				Engine.RunFrame();
				break;
			case "look":
				Look();
				break;
			case "quit":
				Engine.quit = true;
				break;
			default:
				Engine.print("unknown command: " + w[0]);
				break;
		}
	}

	static string F(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

	static void Look()
	{
		GameObject master = GameObject.FindWithTag("GameController");
		if (master != null)
		{
			GameController gc = master.GetComponent<GameController>();
			string state = new[] { "START_MENU", "IN_GAME", "GAME_OVER", "ROLL_IN", "CREDITS", "SCORES", "SHOP" }
				.First(n => (int)typeof(GameController).GetField(n).GetValue(gc) == gc.state);
			Engine.print("scene: " + Engine.sceneName + " state: " + state + (gc.isPaused ? " paused" : "") + " score: " + GameController.score
				+ " high: " + GameController.scoreHigh + " coins: " + GameController.coins + " speed: " + F(gc.speed) + " bear: " + GameController.bearType);
		}
		else Engine.print("scene: " + Engine.sceneName);
		foreach (GameObject go in Engine.Objects)
		{
			Vector3 p = go.transform.position;
			SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
			if (sr != null && sr.enabled && sr.sprite != null && sr.color.a > 0)
				Engine.print("  " + go.name + " " + sr.sprite.name + " " + F(p.x) + " " + F(p.y));
			TextMesh tm = go.GetComponent<TextMesh>();
			if (tm != null && tm.text != "")
				Engine.print("  " + go.name + " \"" + tm.text + "\" " + F(p.x) + " " + F(p.y));
		}
	}
}
