using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example host on a scene with fresh prefs, as a player would type the commands.</summary>
public static class Play
{
	public static void FreshPrefs()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "program-tests.prefs");
		File.Delete(PlayerPrefs.path);
		PlayerPrefs.Reload();
	}

	public static Host Start(string scene, bool fresh = true)
	{
		if (fresh) FreshPrefs();
		return new Host(scene);
	}

	public static List<string> Do(this Host host, params string[] commands)
	{
		int from = Engine.output.Count;
		foreach (var c in commands) host.Run(c);
		return Engine.output.GetRange(from, Engine.output.Count - from);
	}

	public static T Script<T>() where T : Component => GameObject.Find("scripts").GetComponent<T>();
}

public static class Levels
{
	/// <summary>From the menu, as a player gets there: the level's button, then the click on its intro.</summary>
	public static Host Enter(string scene)
	{
		var host = Play.Start("mainmenu");
		host.Do("press buttons.levelclick " + scene, "wait 20", "press scenarios_reuse.textclick");
		return host;
	}

	static string Mouse(Vector3 p, int ms) => FormattableString.Invariant($"mouse {p.x} {p.y} {ms}");

	/// <summary>The mouse where the gaze origin's inverted ray meets the stage object: across the origin from it.</summary>
	public static string Opposite(string name, int ms, string origin = "vision")
	{
		Vector3 e = Host.Position("origins/" + origin), t = Host.Position(name);
		return Mouse(e - (t - e) * (2 / (t - e).magnitude), ms);
	}

	/// <summary>The mouse where one origin's inverted ray meets one object and another's meets another.</summary>
	public static string Opposite(string name1, string origin1, string name2, string origin2, int ms)
	{
		Vector3 e1 = Host.Position("origins/" + origin1), d1 = e1 - Host.Position(name1);
		Vector3 e2 = Host.Position("origins/" + origin2), d2 = e2 - Host.Position(name2);
		float s = ((e2.x - e1.x) * d2.y - (e2.y - e1.y) * d2.x) / (d1.x * d2.y - d1.y * d2.x);
		return Mouse(e1 + d1 * s, ms);
	}
}
