/*
 * Plays levels end to end by feeding scripted command strings, such as look, press, mouse and
 * wait, to a level host, and checks the lines each batch returns: textbox, load, achievement,
 * leaderboard and sound entries. Each test enters a level, runs one batch of commands per scene
 * and, after each batch, asserts the newest textbox line before clicking on to the next scene.
 * Some tests also inspect stage objects or saved PlayerPrefs once the level ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The levels that play over several scenes, each from the menu through its scene loads to its ending.</summary>
public class SceneTests
{
	/// <summary>
	/// Returns the latest line from one batch's output that starts with "[textbox]"; LINQ's Last
	/// throws if none matches, so a batch that shows no textbox fails the test here.
	/// </summary>
	static string LastText(System.Collections.Generic.List<string> output) => output.Last(l => l.StartsWith("[textbox]"));

	[Fact]
	public void BabyCheckoutThenBedtimeEndsWithTheRetainedFace()
	{
		var host = Levels.Enter("baby");
		// Repeat yields the same two-element array seven times and SelectMany flattens it into 14
		// commands: left, right, left, right, and so on, 1000 each.
		var output = host.Do(Enumerable.Repeat(new[] { "look left 1000", "look right 1000" }, 7).SelectMany(c => c).ToArray());
		Assert.Equal("[textbox] You've successfully purchased the diapers.", LastText(output));
		// Checks that the left eyelid's vertical scale has dropped below 1 by the end of checkout.
		Assert.True(Stage.Get("GUY/eyelidL").transform.localScale.y < 1);
		// Two clicks with a wait between them move past the checkout text, and the long looks at
		// mc and then baby play out the bedtime scene.
		output = host.Do("press scenarios_reuse.textclick", "wait 40", "press scenarios_reuse.textclick", "look mc 8000", "look baby 8100");
		Assert.Contains("[load] baby_bed", output);
		Assert.Equal("[textbox] Nothing prepares you to be a parent. / Your child will grow up to be exceptionally average.", LastText(output));
		output = host.Do("press scenarios_reuse.textclick", "wait 40");
		Assert.Contains("[achievement] baby", output);
		Assert.Contains("playing \"happy\"", Host.Describe("GUY/mouth"));
		Assert.Contains("shown", Host.Describe("GUY/overlay"));
		// An exact float comparison: the right eyelid's y scale must be exactly 0.4f once the
		// ending is shown.
		Assert.Equal(0.4f, Stage.Get("GUY/eyelidR").transform.localScale.y);
	}

	[Fact]
	public void BabyFallsAsleepWhenNoEyeIsKeptOpen()
	{
		// A single 7000 look at mc with no other input is enough to trigger the falling-asleep
		// ending.
		var output = Levels.Enter("baby").Do("look mc 7000");
		Assert.Equal("[textbox] It's impolite to falling asleep during checkout.", LastText(output));
	}

	[Fact]
	public void FuneralIsGotThroughWithInvertedEyes()
	{
		var host = Levels.Enter("funeral");
		// Levels.Opposite is passed in among plain command strings, so each overload yields a
		// command; overloads take a target and time, an optional eye, or two target and eye pairs
		// with a time.
		var output = host.Do("look lefteye 3600", "look righteye 3600", "look mc 1500", Levels.Opposite("mc", 1500, "eyeL"));
		Assert.Equal("[textbox] \"A good person.\"", LastText(output));
		output = host.Do("press scenarios_reuse.textclick", "wait 40", "look breasts 400", "look busty 1100", Levels.Opposite("breasts", 400, "eyeL"),
			Levels.Opposite("breasts", 400, "eyeR"), Levels.Opposite("breasts", "eyeR", "busty", "eyeL", 900));
		Assert.Contains("[load] funeral2", output);
		Assert.Equal("[textbox] \"Gone but not forgotten.\"", LastText(output));
		output = host.Do("press scenarios_reuse.textclick", "wait 40", Levels.Opposite("bro", 400, "eyeR"), "mouse 0 0 1100", "look bro 400",
			Levels.Opposite("bro", 400, "eyeL"), "mouse 0 0 1100", "look bro 400", "mouse 0 0 1100");
		Assert.Equal("[textbox] \"Taken too soon.\"", LastText(output));
		output = host.Do("press scenarios_reuse.textclick", "wait 40", "press scenarios_reuse.textclick", "look busty 5100", "look bro 900", "wait 900",
			"look belly 100", "look bro 100", "look belly 100", "wait 4800", "look bro 1000", "look busty 1000", "wait 1000", "look belly 1000", "look busty 1200", "wait 1100");
		Assert.Equal("[textbox] Congratulations. / You didn't make a funeral worse.", LastText(output));
		// The funeral ending is checked through slot 10 of the saved "Levels" int array.
		Assert.Equal(0, PlayerPrefsX.GetIntArray("Levels")[10]);
	}

	[Fact]
	public void FuneralFailuresGoBackToItsFirstScene()
	{
		// Enters at funeral4 directly rather than going through the earlier funeral scenes.
		var host = Levels.Enter("funeral4");
		var output = host.Do("look breasts 2100");
		Assert.Contains("playing \"mad\"", Host.Describe("GIRL/mouth"));
		output = host.Do("look breasts 2000");
		Assert.Equal("[textbox] It's impolite to ogle the breasts of your grieving coworker while in full view of the woman pregnant with your child while at a funeral service.", LastText(output));
		Assert.Contains("[achievement] respect", output);
		output = host.Do("press scenarios_reuse.textclick", "wait 20");
		// Sound lines are filtered out so that only the scene load and the opening textbox are
		// compared, in that order.
		Assert.Equal(new[] { "[load] funeral", "[textbox] Pay your respects." }, output.Where(l => !l.StartsWith("[sound]")));
		output = host.Do("press scenarios_reuse.textclick", "look GUY/vision 1600");
		Assert.Equal("[textbox] It's impolite to imitate the disability of your dead boss at his funeral.", LastText(output));
	}

	[Fact]
	public void ParentsWelcomeYouCountingDogGlancesAcrossTheirScenes()
	{
		// Prefs are reset, funeral1 is saved as 1, and only then does the game start from the main
		// menu with fresh set to false.
		Play.FreshPrefs();
		PlayerPrefs.SetInt("funeral1", 1);
		PlayerPrefs.Save();
		var host = Play.Start("mainmenu", fresh: false);
		// Chooses the parents level from the menu and clicks past its first textbox before the
		// scripted looks begin.
		host.Do("press buttons.levelclick parents", "wait 20", "press scenarios_reuse.textclick");
		var output = host.Do("look GUY/vision 300", "look dog 300", "look mom 2400", "look GUY/vision 300", "look dog 300", "look mom 2400", "look GUY/vision 300",
			"look dog 300", "look mom 2400", "look GUY/vision 300", "look mom 3000", "look GUY/vision 300", "look mom 700", "press scenarios_reuse.textclick", "wait 40",
			"press scenarios_reuse.textclick", "look dog 300", "look dad 4100", "wait 2000", "press scenarios_reuse.textclick", "wait 40",
			"press scenarios_reuse.textclick", "look mom 2100", "look dog 300", "look mc 4500", "look dog 1200", "wait 2100", "press scenarios_reuse.textclick", "wait 40",
			"look GUY/vision 500", "wait 2500");
		// The three parents scenes must load in this order within the single long batch.
		Assert.Equal(new[] { "[load] parents_dad", "[load] parents_mom", "[load] parents_end" }, output.Where(l => l.StartsWith("[load]")));
		Assert.Contains("[achievement] cheese", output);
		// The dog glance count, and the best count kept for it, are reported on a leaderboard
		// line.
		Assert.Contains("[leaderboard] dog: 5 (best 5)", output);
		Assert.Equal("[textbox] Congratulations. / You've been welcomed into the family despite the fact you only glanced at the dog only 5 times.", LastText(output));
		Assert.Equal(0, PlayerPrefsX.GetIntArray("Levels")[9]);
	}

	[Fact]
	public void ParentsFartWithoutTheSecretTechnique()
	{
		var output = Levels.Enter("parents").Do("look mom 6200");
		Assert.Equal("[textbox] Try not to pass gas during this situation.", LastText(output));
		// Besides the textbox, the batch must emit at least one sound line whose name starts with
		// "fart".
		Assert.Contains(output, l => l.StartsWith("[sound] fart"));
	}

	[Fact]
	public void WorkEndsWithTheBossSlappedAndUnlocksTheFuneralOnlyWithParents()
	{
		var host = Levels.Enter("work");
		// Alternates 1300 looks between the notes and each listener, busty twice and then bro
		// twice, before the presentation text appears.
		var output = host.Do("look notes 1300", "look busty 1300", "look notes 1300", "look busty 1300", "look notes 1300", "look bro 1300", "look notes 1300", "look bro 1300", "wait 1300");
		Assert.Equal("[textbox] You've successfully given your presentation.", LastText(output));
		output = host.Do("press scenarios_reuse.textclick", "wait 40", "press scenarios_reuse.textclick", "look GUY/vision 1300", "wait 600",
			"look GUY/vision 100", "look left 60", "look GUY/vision 60", "look right 60", "look GUY/vision 60", "look left 60", "look GUY/vision 60",
			"look right 60", "look GUY/vision 60", "look left 60", "look GUY/vision 60", "look right 60", "look GUY/vision 60", "wait 900");
		Assert.Equal("[textbox] You've successfully made him laugh.", LastText(output));
		output = host.Do("press scenarios_reuse.textclick", "wait 40", "press scenarios_reuse.textclick", "look breasts 2100", "look mc 1500", "look breasts 1900",
			"look mc 2000", "look breasts 1900", "look mc 2600", "wait 2300");
		Assert.Equal("[textbox] You've gained a friend in the office.", LastText(output));
		output = host.Do("press scenarios_reuse.textclick", "wait 40", "press scenarios_reuse.textclick", Levels.Opposite("busty", 1500), Levels.Opposite("breasts", 3500), "wait 5200");
		Assert.Equal(new[] { "[load] work_watercooler3", "[load] work_watercooler4", "[load] work_watercooler5" }, output.Where(l => l.StartsWith("[load]")));
		Assert.Equal("[textbox] Congratulations. / Your boss had a heart attack.", LastText(output));
		// Both values are checked in one tuple comparison: the funeral1 pref and slot 9 of the
		// "Levels" array must each be 1.
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("funeral1"), PlayerPrefsX.GetIntArray("Levels")[9]));
		// Clicking past the final text must load the mainmenu_business scene.
		Assert.Contains("[load] mainmenu_business", host.Do("press scenarios_reuse.textclick", "wait 20"));
	}
}
