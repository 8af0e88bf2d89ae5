// Test helper: one fresh run of the start (its scenes, the engine stand-in's frames and the
// commands a user types), with the output kept for asserts and the saved values in a file of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Builder;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
	public const string ServerUrl = "http://127.0.0.1:18077";
	public readonly List<string> Lines = new List<string>();
	public readonly string Prefs;
	readonly bool _ownPrefs;
	WebApplication _server;

	[ModuleInitializer]
	internal static void PointAtServer()
	{
		Environment.SetEnvironmentVariable("HTTP_PROXY", ServerUrl);
		Environment.SetEnvironmentVariable("http_proxy", ServerUrl);
		Environment.SetEnvironmentVariable("NO_PROXY", null);
		Environment.SetEnvironmentVariable("no_proxy", null);
	}

	public Game(string platform = "web", string prefs = null, bool server = false, string scene = "Game", int seed = 1)
	{
		Fresh();
		if (server) _server = WebServer.Start(ServerUrl);
		_ownPrefs = prefs == null;
		Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs");
		Engine.print = Lines.Add;
		Program.Setup(new[] { "--platform", platform, "--seed", seed.ToString(), "--prefs", Prefs });
		Engine.LoadScene(Program.Setup(new[] { "--scene", scene }));
		Engine.RunFrame();
	}

	// Statics start as in a new process: each takes back the value its initializer gave it.
	static readonly List<(FieldInfo field, object value)> Initial = new List<(FieldInfo, object)>();

	static Game()
	{
		foreach (Type t in new[] { typeof(GameController), typeof(Engine), typeof(com.ralnozo.rollerpolar.Main), typeof(Program) }
			.SelectMany(a => a.Assembly.GetTypes()).Where(t => !t.Name.StartsWith("<") && !t.IsGenericTypeDefinition))
		{
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) Initial.Add((f, f.GetValue(null)));
		}
	}

	static void Fresh()
	{
		foreach ((FieldInfo field, object value) in Initial)
			field.SetValue(null, value is Array a ? a.Clone() : value != null && value.GetType().GetMethod("Clear") != null ? Activator.CreateInstance(value.GetType()) : value);
	}

	// Runs the commands and returns what they printed.
	public string Do(params string[] commands)
	{
		int from = Lines.Count;
		foreach (string c in commands) Program.Execute(c);
		return string.Join("\n", Lines.Skip(from));
	}

	// Runs frames until the condition holds; false if it never did.
	public bool Until(Func<bool> condition, int maxFrames = 1200)
	{
		for (int i = 0; i < maxFrames && !Engine.quit; i++)
		{
			if (condition()) return true;
			Engine.RunFrame();
		}
		return condition();
	}

	public GameController GC { get { return GameObject.FindWithTag("GameController").GetComponent<GameController>(); } }
	public PlayerControl Bear { get { GameObject p = GameObject.FindWithTag("Player"); return p == null ? null : p.GetComponent<PlayerControl>(); } }
	public static GameObject Find(string name) { return GameObject.Find(name); }
	public IEnumerable<GameObject> Named(string prefix) { return Engine.Objects.Where(o => o.name.StartsWith(prefix)); }

	// Puts a copy of the prefab on the hill's path at x, up the slope from the ball.
	public static GameObject Place(GameObject prefab, float x)
	{
		return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, x * 0.2f - 0.88f, 0), Quaternion.identity);
	}

	// Clicks the middle of the named object's sprite, and lets what that opens start.
	public string Click(string name) { return Click(Find(name)); }
	public string Click(GameObject target)
	{
		Bounds b = target.GetComponent<Renderer>().bounds;
		return Do(FormattableString.Invariant($"click {b.center.x} {b.center.y}"), "frames 1");
	}

	// From the title: space, then the roll-in, until the round is on.
	public void StartRound()
	{
		Do("key space");
		if (!Until(() => GC.state == GC.IN_GAME)) throw new Exception("the round did not start");
	}

	// Waits for the cross-promotion pop-up and closes it.
	public void ClosePopUp()
	{
		SpriteRenderer popup = Find("PopupAd").GetComponent<SpriteRenderer>();
		if (!Until(() => popup.enabled, 60)) throw new Exception("no pop-up");
		Click("PopupClose");
		Until(() => !popup.enabled, 60);
	}

	// A round lost by standing still (after jumping the first rock, for a point), until the game
	// over menu has settled.
	public void LoseRound(bool scoreOne = false)
	{
		StartRound();
		if (scoreOne) JumpNext();
		if (!Until(() => GC.state == GC.GAME_OVER, 900)) throw new Exception("the round did not end");
		if (!Until(() => GameObject.FindWithTag("Menu").GetComponent<MenuControl>().isReady, 400)) throw new Exception("no menu");
	}

	// Jumps (twice for a tall one) in time for the next obstacle that the ball takes up at its foot;
	// it reaches the top a quarter turn of the ball later.
	public void JumpNext(bool twice = false)
	{
		ObsticalBasic[] before = Engine.Objects.Select(o => o.GetComponent<ObsticalBasic>()).Where(o => o != null && o.hitball).ToArray();
		if (!Until(() => Engine.Objects.Any(o => o.GetComponent<ObsticalBasic>() != null && o.GetComponent<ObsticalBasic>().hitball && !before.Contains(o.GetComponent<ObsticalBasic>()))))
			throw new Exception("no obstacle came");
		int top = Mathf.RoundToInt(90 / GC.speed);
		if (twice) Do("frames " + (top - 30), "key space", "frames 12", "key space");
		else Do("frames " + (top - 20), "key space");
	}

	public void Dispose()
	{
		if (_server != null) _server.StopAsync().Wait();
		if (_ownPrefs) File.Delete(Prefs);
	}
}
