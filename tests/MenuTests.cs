/*
 * Checks the menu, typed cheat words, the sound and eye scripts and the cashier level through the
 * host. It reads log lines from Engine.output, object states from Host.Describe and saves from
 * PlayerPrefsX. Most tests start from fresh prefs; the first saves its own and then uses
 * Play.Start with fresh: false.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu, keys, sound and eyes, and the cashier level, run through the example host.</summary>
public class MenuTests
{
	static string State(string path) => Host.Describe(path);

	[Fact]
	public void MenuStartShowsSavedProgressRegionAndTheLastLevelsFace()
	{
		Play.FreshPrefs();
		// Slot values drive the buttons checked below: 0 gives an interactable level3, 1 a shown
		// but locked level1, and 2 an inactive level2.
		PlayerPrefsX.SetIntArray("Levels", new[] { 0, 1, 2, 0, 1, 1, 1, 1, 1, 1, 1, 2 });
		PlayerPrefs.SetString("Region", "aus");
		PlayerPrefs.Save();
		// fresh: false keeps the prefs just saved instead of deleting the file.
		var host = Play.Start("cashier", fresh: false);
		var retain = Play.Script<anims>().retainer();
		// Values put on the retainer come back in the menu. The shadow appears as GUY/overlay
		// shown, and the eyelid as a 0.5 scale, with the left lid line lower than the right.
		retain.mainmenushadow = true;
		retain.eyelidL = 0.5f;
		var output = host.Do("press scenarios_reuse.returntomenu", "wait 20");
		Assert.Contains("[load] mainmenu", output);
		Assert.Contains("[achievement] frontlog", output);
		Assert.Contains("not interactable", State("level1"));
		Assert.StartsWith("level2: inactive", State("level2"));
		Assert.Contains("active, shown, interactable", State("level3"));
		Assert.StartsWith("aus: active", State("aus"));
		Assert.Contains("playing \"mad\"", State("GUY/mouth"));
		Assert.Contains("shown", State("GUY/overlay"));
		Assert.Equal(0.5f, Stage.Get("GUY/eyelidL").transform.localScale.y);
		Assert.True(Stage.Get("GUY/eyelidL line").transform.localPosition.y < Stage.Get("GUY/eyelidR line").transform.localPosition.y);

		// A second trip to the menu gives no frontlog achievement and hides the overlay again.
		output = host.Do("press buttons.levelclick mainmenu", "wait 20");
		Assert.DoesNotContain("[achievement] frontlog", output);
		Assert.Contains("hidden", State("GUY/overlay"));

		PlayerPrefsX.SetIntArray("Levels", new[] { 0, 0 });
		PlayerPrefs.Save();
		Play.Start("mainmenu", fresh: false);
		// A saved two-slot array comes back as the twelve-slot array that resetsave also writes.
		Assert.Equal(new[] { 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 2 }, PlayerPrefsX.GetIntArray("Levels"));
	}

	[Fact]
	public void RegionChoiceIsSavedAndTheButtonsExtrasAndCensorsFollow()
	{
		var host = Play.Start("mainmenu_nude");
		Assert.Contains("GUY/plate: active, shown", State("GUY/plate"));
		host.Do("press buttons.regionclick jpn");
		PlayerPrefs.Reload();
		Assert.Equal("jpn", PlayerPrefs.GetString("Region"));
		Assert.Equal(new[] { "jpn" }, new[] { "http", "usa", "jpn", "cn", "aus" }.Where(r => Stage.Get(r).activeSelf));
		Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => Stage.Get("regionextra" + i).activeSelf));
		// jpn's flags, censorface and cleavage in GoalTests, show the face censor and hide the
		// plate. cn's censorm shows the nipple censor and leaves level5 inactive.
		Assert.Contains("shown", State("GUY/plate face censor"));
		Assert.Contains("hidden", State("GUY/plate nipple censor"));
		Assert.Contains("hidden", State("GUY/plate"));
		host.Do("press buttons.regionclick cn");
		Assert.Contains("shown", State("GUY/plate nipple censor"));
		Assert.StartsWith("level5: inactive", State("level5"));
	}

	[Fact]
	public void LevelChoiceStopsTheSoundsAndLoadsTheLevel()
	{
		var host = Play.Start("mainmenu");
		var output = host.Do("press buttons.twitterclick", "press buttons.webclick", "press buttons.hoversnd Textbox", "press buttons.hoversnd level0",
			"press buttons.hoversnd level5", "press sndcontrol.hoversnd Return", "press buttons.changecolor_pressed level0/label");
		Assert.Equal(new[] { "[url] http://twitter.com/exampledev", "[url] http://studio.example" }, output.Where(l => l.StartsWith("[url]")));
		// Split takes the clip name from "[sound] name plays, volume 1". The two clicks give the
		// press sound, the textbox a big select, level0 and Return a select, and level5, locked on
		// fresh prefs, the locked sound.
		Assert.Equal(new[] { "snd_buttonpress", "snd_buttonpress", "snd_bigbuttonselect", "snd_buttonselect", "snd_buttonlocked", "snd_buttonselect" },
			output.Where(l => l.EndsWith("volume 1")).Select(l => l.Split(' ')[1]));
		var label = Stage.Get("level0/label").GetComponent<Text>();
		Assert.Equal(0.5f, label.color.r);
		host.Do("press buttons.changecolor_normal level0/label");
		Assert.Equal(1f, label.color.r);
		output = host.Do("press buttons.levelclick cashier", "wait 20");
		// Choosing a level first stops four sounds, then plays the press sound and loads the
		// scene.
		Assert.Equal(4, output.TakeWhile(l => l.EndsWith(" stops")).Count());
		Assert.Equal(new[] { "[sound] snd_buttonpress plays, volume 1", "[load] cashier" }, output.Skip(4).Take(2));
		Assert.Equal("cashier", Application.loadedLevelName);
	}

	[Fact]
	public void CheatWordsChangeProgressLoadScenesAndHoldKeys()
	{
		var host = Play.Start("mainmenu");
		// trainer loads the leper menu and clears slot 11, password123 clears every slot, and
		// resetsave restores the default twelve.
		var output = host.Do("type trainer");
		Assert.Contains("[load] mainmenu_leper", output);
		Assert.Equal(0, PlayerPrefsX.GetIntArray("Levels")[11]);
		host.Do("type password123");
		Assert.All(PlayerPrefsX.GetIntArray("Levels"), v => Assert.Equal(0, v));
		host.Do("type resetsave");
		Assert.Equal(new[] { 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 2 }, PlayerPrefsX.GetIntArray("Levels"));
		Assert.Contains("[achievement] pay2win", host.Do("type wortheverypenny"));

		// Keys set on Input act on the next Frame. "2" switches the mouth, and F shows the hand;
		// releasing KeyCode.F hides it without changing the mouth.
		Input.inputString = "2";
		host.Frame();
		Assert.Contains("playing \"happy talk\"", State("LEPER/mouth"));
		Input.inputString = "f";
		host.Frame();
		Assert.Contains("shown", State("pressf/pressf_hand"));
		Input.up.Add(KeyCode.F);
		host.Frame();
		Assert.Contains("hidden", State("pressf/pressf_hand"));
		Assert.Contains("playing \"happy talk\"", State("LEPER/mouth"));
		host.Do("type 3");
		Assert.Contains("playing \"mad\"", State("LEPER/mouth"));

		Assert.Contains("[load] sex_girl", host.Do("look Girl 20", "type tender", "wait 20"));
		Assert.Null(GameObject.Find("scripts"));
	}

	[Fact]
	public void EscapeQuits() => Assert.Equal(new[] { "[quit]" }, Play.Start("mainmenu").Do("wait 40", "key escape"));

	[Fact]
	public void SoundsKeepOneSourceAClipAndMouthsTalkFromTheirAnimations()
	{
		Play.Start("mainmenu");
		var snd = Play.Script<sndcontrol>();
		var clip = new AudioClip { name = "theme" };
		// The second play, with another clip of the same name, reuses the one "theme" source, and
		// its 100 and 0 become volume 1 and no loop.
		snd.play(clip, 50, 1);
		snd.play(new AudioClip { name = "theme" }, 100, 0);
		var sources = Engine.objects.Where(o => o.name == "theme").ToList();
		var source = Assert.Single(sources).GetComponent<AudioSource>();
		Assert.Equal((1f, false, true), (source.volume, source.loop, source.isPlaying));
		snd.stop(clip);
		Assert.False(source.isPlaying);
		snd.play(clip, 50, 1);
		Play.Script<anims>().gotoAndPlay(GameObject.Find("GUY/mouth"), "mad talk");
		// Talking plays talk_mad1 or talk_mad2 at a volume from 0.43 to 0.7 in steps of 0.03, as
		// the pattern allows.
		Assert.Matches(@"\[sound\] talk_mad[12] plays, volume 0\.(4[369]|5[258]|6[147]|7)$", Engine.output.Last());
		snd.stopall();
		Assert.DoesNotContain(Engine.objects.Select(o => o.GetComponent<AudioSource>()), s => s != null && s.isPlaying);
	}

	[Fact]
	public void EyesFollowTheMouseAndNpcEyesAndLidsTween()
	{
		var host = Play.Start("cashier");
		var eye = Stage.Get("GUY/eyeL/eye").transform;
		// The player's eye sits on a 0.2 radius toward the mouse. After a swing to -6 it is still
		// short of the edge at 20 ms, and it reaches -0.2 by 200 ms.
		host.Do("mouse 6 0 20");
		Assert.Equal(0.2f, eye.localPosition.magnitude, 3);
		Assert.True(eye.localPosition.x > 0.19f);
		host.Do("mouse -6 0 20");
		Assert.InRange(eye.localPosition.x, -0.18f, 0.18f);
		host.Do("wait 200");
		Assert.Equal(0.2f, eye.localPosition.magnitude, 3);
		Assert.True(eye.localPosition.x < -0.19f);

		var npc = Stage.Get("CASHIER/eyeL/eye").transform;
		var target = Stage.Get("CASHIER/eyeL").transform.InverseTransformPoint(Host.Position("lookat/mc"));
		// The cashier's eye points at lookat/mc in its socket's local space, scaled to a length of
		// 15/28.
		Assert.Equal((target * (15 / 28f / target.magnitude)).x, npc.localPosition.x, 3);

		var efm = Play.Script<eyesfollowmouse>();
		GameObject lid = Stage.Get("GUY/eyelidR"), line = Stage.Get("GUY/eyelidR line");
		// Over 100 ms the lid closes toward 0.5: it is part way at 60 ms and exactly 0.5 by 120
		// ms.
		efm.eyelidanim(lid, line, "in", 100, 0.5f);
		host.Do("wait 60");
		Assert.InRange(lid.transform.localScale.y, 0.01f, 0.45f);
		host.Do("wait 60");
		Assert.Equal(0.5f, lid.transform.localScale.y);

		host.Do("press scenarios_reuse.textclick", "look GUY/vision 40");
		Assert.Equal("vision", Play.Script<scenarios_reuse>().getgaze());
		host.Do("look npc 40");
		Assert.True(Boo.Lang.Runtime.RuntimeServices.ToBool(Play.Script<scenarios_reuse>().currenthits["vision_npc"]));
		Assert.True(Boo.Lang.Runtime.RuntimeServices.ToBool(Play.Script<scenarios_reuse>().currenthits["bosseye_npc"]));
	}

	[Fact]
	public void CashierPlaysToSuccessAndAFailureRetriesFromAClick()
	{
		var host = Play.Start("cashier");
		Assert.Contains("[textbox] Use your gaze to socially interact with the cashier.", Engine.output);
		// Looking at npc, then mc, then npc again finishes the cashier level, with the
		// congratulations as the last line.
		var output = host.Do("press scenarios_reuse.textclick", "look npc 1500", "look mc 5200", "look npc 2500");
		Assert.Equal("[textbox] Congratulations. / You've socially interacted with your cashier successfully.", output.Last());

		host = Play.Start("cashier");
		// A brief look right after mc ends in the thief failure: achievement, fail sound, textbox,
		// then return box, in that order.
		output = host.Do("press scenarios_reuse.textclick", "look npc 1500", "look mc 5200", "look right 100", "look npc 100");
		Assert.Equal(new[] { "[achievement] thief", "[sound] snd_fail plays, volume 1", "[textbox] You're behaving as if you've stolen something.", "[return box]" }, output.TakeLast(4));

		host = Play.Start("cashier");
		output = host.Do("press scenarios_reuse.textclick", "look npc 1500", "look npc 4200");
		Assert.Equal(new[] { "[textbox] Don't stare, it's impolite.", "[return box]" }, output.TakeLast(2));
		output = host.Do("press scenarios_reuse.textclick", "wait 40");
		Assert.Contains("[textbox] Use your gaze to socially interact with the cashier.", output);
		Assert.Contains("[load] mainmenu", host.Do("press scenarios_reuse.returntomenu", "wait 20"));
	}
}
