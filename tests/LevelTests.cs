/*
 * Plays each level from the menu with the host's commands: "look target ms" holds the gaze on a
 * stage object, mouse lines come from Levels.Opposite, and "press" calls a script method. Each
 * test then checks the logged lines, object states and the saved Levels array. Levels.Enter starts
 * every test from fresh prefs.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>The levels that play in one scene, each from the menu to its success.</summary>
public class LevelTests
{
	/// <summary>
	/// Read from the prefs on each use. A slot holds 0 once saveprogress has written it for that
	/// level.
	/// </summary>
	static int[] Progress => PlayerPrefsX.GetIntArray("Levels");

	[Fact]
	public void CoffeeDateEndsWellAndCountsTheGlances()
	{
		var host = Levels.Enter("coffee");
		var output = host.Do("look npc 5100", "look breasts 100", "look mccoffee 1400", "look npc 1500", "look mccoffee 1500", "look npc 1500",
			"look mccoffee 1500", "wait 2100", "look GUY/vision 3000", "wait 2100");
		// The single cleavage glance comes from the 100 ms look at breasts.
		Assert.Equal("[textbox] That was a good date. / You glanced at the cleavage 1 time.", output.Last(l => l.StartsWith("[textbox]")));
		Assert.Equal(0, Progress[4]);
	}

	[Fact]
	public void CoffeeWarningsRevertAndTheCupFails()
	{
		var host = Levels.Enter("coffee");
		host.Do("look npc 5100", "look npc 2100");
		// Two long looks at npc move the level to phase 3, where goal 5 holds the reverter goal. A
		// short look at mc then sets goal 0 back to creep.
		Assert.Equal("3", Play.Script<scenarios_reuse>().levelphase);
		Assert.Equal("reverter", (string)Play.Script<scenarios_reuse>().getgoal(5)["goal"]);
		host.Do("look mc 100");
		Assert.Equal("creep", (string)Play.Script<scenarios_reuse>().getgoal(0)["goal"]);
		var output = host.Do("look mc 2100", "look mc 1100");
		Assert.Contains("[textbox] Don't stare into space while talking, it's uncomfortable for those with you.", output);
		// Two clicks on the textbox start the level over, and holding the gaze on the cup then
		// fails with its own achievement.
		output = host.Do("press scenarios_reuse.textclick", "wait 20", "press scenarios_reuse.textclick", "look mccoffee 3100");
		Assert.Contains("[textbox] What's in the cup that's so important?", output);
		Assert.Contains("[achievement] coffee", output);
	}

	[Fact]
	public void InterviewHiresAfterTheNotesAreRead()
	{
		var host = Levels.Enter("interview");
		// Opposite puts the mouse across the vision origin from the notes, so the inverted gaze
		// lands on them while the mouse points away.
		var output = host.Do(Levels.Opposite("notes", 2300), "look npc 7100", Levels.Opposite("notes", 4000), "wait 2600");
		Assert.Equal("[textbox] Congratulations. / You've been hired to work for Grey Offices.", output.Last(l => l.StartsWith("[textbox]")));
		Assert.Equal(0, Progress[8]);
		Assert.Contains("[load] mainmenu_business", host.Do("press scenarios_reuse.textclick", "wait 20"));
	}

	[Fact]
	public void InterviewFailsWithoutAPhase()
	{
		var host = Levels.Enter("interview");
		var output = host.Do(Levels.Opposite("notes", 2300), "look npc 7100", "look GUY/vision 2500");
		Assert.Contains("[textbox] The interviewer found your behavior offensive. You won't be getting hired.", output);
		Assert.Contains("[achievement] rude", output);
		// After a retry, the same start followed by a look left ends in the not-impressed failure.
		output = host.Do("press scenarios_reuse.textclick", "wait 20", "press scenarios_reuse.textclick", Levels.Opposite("notes", 2300), "look left 2100");
		Assert.Contains("[textbox] The interviewer was not impressed. You should maintain eye-contact to exert confidence.", output);
	}

	[Fact]
	public void ParkDefusesTheBroWithHumorAndCountsBeatings()
	{
		var host = Levels.Enter("park");
		host.Do("look mc 7100", "press scenarios_reuse.textclick");
		// The bro is active after the mc look and the click that follows it.
		Assert.True(Stage.Get("BRO").activeSelf);
		var output = host.Do("look bro 5100", "look left 2100");
		Assert.Equal("[textbox] Good work! / You defused the situation with humor.", output.Last(l => l.StartsWith("[textbox]")));
		// Defusing clears slots 5 and 6 together and hides the bro again.
		Assert.Equal((0, 0), (Progress[5], Progress[6]));
		Assert.False(Stage.Get("BRO").activeSelf);

		for (int i = 1; i <= 6; i++)
		{
			// Each round replays park from its button and stares at the bro for 7200 ms. bashed
			// rises by one per round, and the park achievement comes only in the sixth round.
			output = host.Do("press buttons.levelclick park", "wait 20", "press scenarios_reuse.textclick", "look mc 7100", "press scenarios_reuse.textclick", "look bro 5100", "look bro 2100");
			Assert.Contains("[textbox] You acted too strongly, the situation escalated.", output);
			Assert.Equal(i, PlayerPrefs.GetInt("bashed"));
			Assert.Equal(i > 5, output.Contains("[achievement] park"));
		}
	}

	[Fact]
	public void RomanceBuysTheCondomsAndGoesOn()
	{
		var host = Levels.Enter("romance");
		var output = host.Do("look npc 1800", "look ul 900", "look mc 1800", "look dr 600");
		Assert.Equal("[textbox] You've successfully purchased the condoms.", output.Last(l => l.StartsWith("[textbox]")));
		// The register frame register_0003 is shown once the purchase succeeds.
		Assert.Contains("shown", Host.Describe("register/register_0003"));
		Assert.Contains("[load] sex_girl", host.Do("press scenarios_reuse.textclick", "wait 20"));
	}

	[Fact]
	public void TransportGainsARomanticInterest()
	{
		var host = Levels.Enter("transport");
		// The camera's Animator is already in screenshake when the level is entered.
		Assert.Equal("screenshake", Stage.Get("Main Camera").GetComponent<Animator>().state);
		var output = host.Do("look book 3100", "look npc 300", "look npc 2100");
		Assert.Equal("[textbox] Congratulations. / You gained a romantic interest.", output.Last(l => l.StartsWith("[textbox]")));
		Assert.Contains("shown", Host.Describe("GIRL/plate2"));
		Assert.Equal(0, Progress[3]);
		Assert.Contains("[achievement] transport", host.Do("press scenarios_reuse.textclick", "wait 20"));
	}

	[Fact]
	public void UrinalIsNegotiatedByKeepingFocused()
	{
		var host = Levels.Enter("urinal");
		var output = host.Do("look mcpenis 9600");
		Assert.Equal("[textbox] Congratulations. / You've negotiated a social situation at a public urinal successfully.", output.Last(l => l.StartsWith("[textbox]")));
		// InRange(stop, 0, play) needs the bgaud stop line to exist and to come before the bgaud2
		// play line.
		int stop = output.IndexOf("[sound] bgaud stops"), play = output.IndexOf("[sound] bgaud2 plays, volume 1");
		Assert.InRange(stop, 0, play);
		// Clicking past the success and choosing urinal again starts the level over before the
		// hair look.
		host.Do("press scenarios_reuse.textclick", "wait 20", "press buttons.levelclick urinal", "wait 20", "press scenarios_reuse.textclick");
		output = host.Do("look hair 2100");
		Assert.Contains("[textbox] Yes, his hair is sticking up but that's not your concern.", output);
		Assert.Contains("[achievement] antenna", output);
	}

	[Fact]
	public void LetsplayStareContestIsLostWithAStillMouseAndWonBySecret()
	{
		var host = Levels.Enter("letsplay");
		// type 2 sets the leper's mouth to happy before the contest starts.
		host.Do("type 2");
		Assert.Contains("playing \"happy\"", Host.Describe("LEPER/mouth"));
		var output = host.Do("press scenarios_letsplay.startclick", "look npc 3000");
		// After 3000 ms of staring, the left lid has closed past half its height.
		Assert.True(Stage.Get("GUY/eyelidL").transform.localScale.y < 0.5f);
		output = host.Do("look mc 500", "look npc 6000");
		Assert.Contains(output, l => l.StartsWith("[textbox] You have failed the staring competition. / You lasted a pitiful "));
		Assert.Contains(output, l => l.StartsWith("[leaderboard] stare: "));
		Assert.Contains("[load] mainmenu_leper", host.Do("press scenarios_reuse.returntomenu", "wait 20"));

		host.Do("press buttons.levelclick letsplay", "wait 20", "press scenarios_reuse.textclick", "press scenarios_letsplay.startclick");
		// This fixed run of hover targets, 60 ms each, followed by a look at the player's own
		// vision, ends in the win.
		output = host.Do("look hover_s 60", "look hover_t 60", "look u 60", "look hover_s 60", "look hover_t 60", "look hover_ear 60", "look hover_o 60", "look hover_i 60", "look GUY/vision 1100");
		Assert.Contains("[textbox] You have miracuously won the unwinnable staring competition!", output);
		Assert.Contains("[achievement] contest", output);
	}
}
