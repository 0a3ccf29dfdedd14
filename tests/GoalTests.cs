/*
 * Drives the goal engine of scenarios_reuse by hand. Reuse builds a "scripts" object and keeps its
 * scenarios_reuse in a static field. Goal adds goals to it as Hash pairs, and Step moves Time.time
 * and runs one goalcheck on the vision hits it is given. Reuse must come first, because Goal and
 * Step use what it leaves. Two tests read saves through getsaves instead.
 */
using System.Collections;
using Boo.Lang;
using UnityEngine;
using Xunit;

/// <summary>The saves and the goal engine that every level rests on, through the game's own classes on "scripts".</summary>
public class GoalTests
{
	static scenarios_reuse reuse;

	/// <summary>
	/// Time.time restarts at 1 and moves only through Step or the test itself. With levelphase "2",
	/// a goal reports "2_" plus its goal name, while a phaseless goal reports the bare name, as
	/// "thief" and "weirdo" show.
	/// </summary>
	static scenarios_reuse Reuse()
	{
		Engine.Reset();
		Time.time = 1;
		var go = new GameObject("scripts");
		go.AddComponent<anims>();
		go.AddComponent<sndcontrol>();
		go.AddComponent<eyesfollowmouse>();
		reuse = go.AddComponent<scenarios_reuse>();
		reuse.levelphase = "2";
		return reuse;
	}

	/// <summary>
	/// Pairs alternate key and value, so Goal(1, "type", "look", "time", 100) stores { prog: 0,
	/// type: look, time: 100 } as goal 1.
	/// </summary>
	static void Goal(int id, params object[] pairs)
	{
		var h = new Hash { { "prog", 0 } };
		for (int i = 0; i < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		reuse.addgoal(id, h);
	}

	/// <summary>Time passes by ms, then one goal check sees these vision-cone hits.</summary>
	static int Step(int ms, params string[] hits)
	{
		// ms becomes seconds, so Step(60) adds 0.06. currenthits is a new Hash on each call, so a
		// hit lasts for one check only, and a Step with no hits looks at nothing.
		Time.time += ms / 1000f;
		reuse.currenthits = new Hash();
		foreach (var h in hits) reuse.currenthits[h] = 1;
		return reuse.goalcheck();
	}

	[Fact]
	public void RegionFlagsFollowTheSavedRegion()
	{
		var cases = new (string region, string flags)[] { ("jpn", "censorface cleavage"), ("cn", "censorf censorm"), ("usa", "censorf"), ("aus", "bogan censorm"), ("http", ""), ("", "") };
		foreach (var (region, flags) in cases)
		{
			Play.FreshPrefs();
			PlayerPrefs.SetString("Region", region);
			var saves = new GameObject("scripts").AddComponent<getsaves>();
			saves.getregion();
			var keys = new System.Collections.Generic.List<string>();
			// Only the keys of regionFlags are compared, and sorting them makes the hash's own
			// order irrelevant.
			foreach (DictionaryEntry e in saves.regionFlags) keys.Add((string)e.Key);
			keys.Sort();
			Assert.Equal(flags, string.Join(" ", keys));
		}
	}

	[Fact]
	public void ProgressOutlastsASaveAndAFreshRead()
	{
		Play.FreshPrefs();
		Assert.Empty(PlayerPrefsX.GetIntArray("Levels"));
		PlayerPrefsX.SetIntArray("Levels", new[] { 0, 1, 1, 1, 1, 2 });
		// saveprogress(3) sets slot 3 from 1 to 0 and leaves the rest; the same call through
		// scenarios_reuse below clears slot 5, from 2 to 0, on top of it.
		new GameObject("scripts").AddComponent<getsaves>().saveprogress(3);
		PlayerPrefs.Reload();
		Assert.Equal(new[] { 0, 1, 1, 0, 1, 2 }, PlayerPrefsX.GetIntArray("Levels"));
		Reuse().saveprogress(5);
		PlayerPrefs.Reload();
		Assert.Equal(new[] { 0, 1, 1, 0, 1, 0 }, PlayerPrefsX.GetIntArray("Levels"));
	}

	[Fact]
	public void StareRestartsWhenBrokenButLookKeepsItsProgress()
	{
		Reuse();
		Goal(0, "type", "stare", "gaze", "npc", "time", 100, "otime", 100, "goal", "goal");
		Goal(1, "type", "look", "gaze", "mc", "time", 100, "goal", "looked");
		Assert.Equal(1, Step(0, "vision_npc", "vision_mc"));
		Step(60, "vision_npc", "vision_mc");
		Step(20);
		Step(20, "vision_npc", "vision_mc");
		Assert.Equal(1, Step(60, "vision_npc"));
		Assert.Null(reuse.levelphaser);
		// time holds what is left. The stare restarted at the check that saw npc again, so only
		// the 60 ms after it count, which leaves 100 - 60 = 40. The 20 ms gap does not count.
		Assert.Equal(100 - 60, reuse.getgoalint(0, "time"));
		// The look kept its progress across the break, so 60 more ms on mc alone finish it.
		Step(10, "vision_mc");
		Assert.Equal(1, Step(50, "vision_mc"));
		Assert.Equal("2_looked", reuse.levelphaser);
	}

	[Fact]
	public void GlancesCountEachLookAwayAndGlanceBetweenAlternates()
	{
		Reuse();
		Goal(0, "type", "glance", "gaze", "right", "count", 2, "goal", "thief", "phaseless", 1);
		Step(10, "vision_right"); Step(10, "vision_right"); Step(10);
		// count holds what remains: right, right, then nothing is one look away, which takes 2 to
		// 1.
		Assert.Equal(1, reuse.getgoalint(0, "count"));
		Step(10, "vision_right");
		Assert.Equal(1, Step(10));
		Assert.Equal("thief", reuse.levelphaser);

		Reuse();
		Goal(0, "type", "glancebetween", "gaze", "right,left", "count", 3, "goal", "thief");
		Step(10, "vision_right"); Step(10);
		Step(10, "vision_left"); Step(10);
		// The first look only picks a side. Right then left takes 3 to 2, a repeated left takes
		// nothing, and right then left again finish it.
		Assert.Equal(2, reuse.getgoalint(0, "count"));
		Step(10, "vision_left"); Step(10);
		Step(10, "vision_right"); Step(10);
		Assert.Null(reuse.levelphaser);
		Step(10, "vision_left");
		Assert.Equal(1, Step(10));
		Assert.Equal("2_thief", reuse.levelphaser);
	}

	[Fact]
	public void AntiGoalsCountTimeAwayAndAntistareRestartsOnALook()
	{
		Reuse();
		Goal(0, "type", "antistare", "gaze", "npc", "time", 100, "otime", 100, "goal", "ignored", "dontreturn", 1);
		Goal(1, "type", "antilook", "gaze", "mc", "time", 100, "goal", "away");
		Step(0); Step(60); Step(10, "vision_npc", "vision_mc"); Step(10);
		// Looking at npc restarted the antistare at its full 100, while the antilook kept its 60
		// ms away and has 40 left.
		Assert.Equal(100, reuse.getgoalint(0, "time"));
		Assert.Equal(40, reuse.getgoalint(1, "time"));
		Assert.Equal(1, Step(50));
		Assert.Equal("2_away", reuse.levelphaser);
		reuse.addgoal(1, new Hash());
		Assert.Equal(1, Step(60));
		Assert.Equal("2_ignored", reuse.levelphaser);
	}

	[Fact]
	public void AndElseAndNoandFollowTheGoalsBefore()
	{
		Reuse();
		Goal(0, "type", "look", "gaze", "npc", "time", 1000, "goal", "x", "noand", 1);
		Goal(1, "type", "look", "gaze", "and", "time", 20, "goal", "both");
		Goal(2, "type", "look", "gaze", "else", "time", 20, "goal", "elsewhere");
		Step(0, "vision_npc"); Step(30, "vision_npc");
		Assert.Null(reuse.levelphaser);
		// Once the gaze leaves npc for 40 ms, the and goal reports here, and the else goal reports
		// in the second part.
		Step(10); Step(30);
		Assert.Equal("2_both", reuse.levelphaser);

		Reuse();
		Goal(0, "type", "look", "gaze", "npc", "time", 1000, "goal", "x");
		Goal(1, "type", "look", "gaze", "else", "time", 20, "goal", "elsewhere");
		Step(0, "vision_npc"); Step(30, "vision_npc");
		Assert.Null(reuse.levelphaser);
		Step(10); Step(30);
		Assert.Equal("2_elsewhere", reuse.levelphaser);
	}

	[Fact]
	public void ViewsEyesAndInvertedEyesUseTheirOwnKeys()
	{
		Reuse();
		Goal(0, "type", "stare", "gaze", "vision", "view", 1, "time", 20, "otime", 20, "goal", "weirdo", "phaseless", 1);
		reuse.changegaze("vision");
		Step(0, "vision_vision"); Step(30, "vision_vision");
		Assert.Equal("weirdo", reuse.levelphaser);

		Reuse();
		Goal(0, "type", "stare", "gaze", "notes", "time", 20, "otime", 20, "goal", "goal", "eye", "bosseye", "inverteye", 1);
		Goal(1, "type", "stare", "gaze", "mc", "time", 20, "otime", 20, "goal", "mc", "eye", "bosseye");
		// A goal with both eye and inverteye counts only the key eye_gaze_invert, here
		// "bosseye_notes_invert". In the same way, goal 1 ignores "vision_mc" and waits for
		// "bosseye_mc".
		Step(0, "vision_notes_invert", "bosseye_notes", "vision_mc"); Step(30, "vision_notes_invert", "bosseye_notes", "vision_mc");
		Assert.Null(reuse.levelphaser);
		Step(0, "bosseye_notes_invert"); Step(30, "bosseye_notes_invert");
		Assert.Equal("2_goal", reuse.levelphaser);
		Step(0, "bosseye_mc"); Step(30, "bosseye_mc");
		Assert.Equal("2_mc", reuse.levelphaser);
	}

	[Fact]
	public void TimeoutsWaitForAnIdleFrameUnlessForced()
	{
		foreach (var force in new[] { 0, 1 })
		{
			Reuse();
			reuse.GetComponent<eyesfollowmouse>().testingnow = true;
			Goal(0, "type", "look", "gaze", "npc", "time", 10000, "goal", "x");
			// With force 1, the expired timer reports while npc is still in view; with 0, it waits
			// for an Update whose hits are empty.
			reuse.timeforce(100, force);
			Time.time += 0.2f;
			reuse.currenthits = new Hash { { "vision_npc", 1 } };
			reuse.Update(); reuse.Update();
			Assert.Equal(force == 1 ? "2_timeout" : null, reuse.levelphaser);
			reuse.currenthits = new Hash();
			reuse.Update();
			Assert.Equal("2_timeout", reuse.levelphaser);
		}
	}

	[Fact]
	public void ATipShowsOnEveryThirdFailureWithIt()
	{
		var host = Play.Start("cashier");
		var r = Play.Script<scenarios_reuse>();
		var shown = new System.Collections.Generic.List<bool>();
		// Failures are counted per tip text. The third and sixth "Look" show the tip, and the
		// "Other" between them does not reset that count.
		foreach (var tip in new[] { "Look", "Look", "Other", "Look", "Look", "Look", "Look" })
		{
			r.StartCoroutine(r.textbox("You failed.", 1, Color.white, tip));
			host.Frame();
			shown.Add(r.tipgo.activeSelf);
		}
		Assert.Equal(new[] { false, false, false, true, false, false, true }, shown);
		Assert.Equal("TIP: Look", r.texttip.GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(r.returnboxgo.activeSelf);
	}
}
