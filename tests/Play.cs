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

	/// <summary>The mouse on the point opposite a stage object, across the gaze origins.</summary>
	public static string Opposite(string name, int ms)
	{
		var p = Host.Position(name);
		return FormattableString.Invariant($"mouse {-p.x} {-p.y} {ms}");
	}
}
