/*
 * Runs the office scenario as a state machine keyed by strings across six scenes loaded in turn:
 * the meeting and the work_watercooler scenes. Update hands each pending phase from
 * scenarios_reuse.levelphaser to level, which runs the matching case. Each case sets mouth
 * animations, NPC eye targets and goal slots on the shared scenarios_reuse, then stores the next
 * step in levelphase or starts a timer with timeforce. Cases named like '5_getattention' match a
 * goal called 'getattention' added while levelphase is '5', and '_timeout' cases follow a
 * timeforce call made under that phase number; goals carrying 'phaseless' are answered by their
 * bare goal name. Region 'aus' swaps in alternate text, and 'jpn' swaps which plate sprite shows.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class scenarios_work : MonoBehaviour
{
	// Audio
	public AudioClip bgaud;
	/// <summary>
	/// Colour for objective and success text; failure lines pass Color.white instead.
	/// </summary>
	public Color textcolor;

	/// <summary>
	/// Mouth objects driven through anims.gotoAndPlay with clip names such as basic, happy, mad,
	/// gape and laugh.
	/// </summary>
	public GameObject guy_mouth;
	public GameObject busty_mouth;
	public GameObject bro_mouth;
	public GameObject boss_mouth;
	/// <summary>
	/// Played once when the fourth water-cooler scene starts.
	/// </summary>
	public AudioClip smash;
	/// <summary>
	/// Target of the glug animation in watercoolerglug.
	/// </summary>
	public GameObject bubbles;

	public AudioClip snd_glug0;
	public AudioClip snd_glug1;

	/// <summary>
	/// Count of the two feed goals, fedbusty and fedbro, still open in the meeting; phase '1' sets
	/// it to 2, and the meeting ends when it reaches 0.
	/// </summary>
	private int goalcompleting;


	/// <summary>
	/// Runs a pending phase once: the string left in levelphaser goes to level and is then cleared,
	/// so the next frame does not repeat it.
	/// </summary>
	public virtual void  Update ()
	{
		scenarios_reuse reuse = GetComponent<scenarios_reuse>();
		if (reuse.levelphaser != null) {
			this.level(reuse.levelphaser);
			reuse.levelphaser = null;
		}
	}

	/// <summary>
	/// Plays the bubble animation and one of two glug clips. Random.Range with int bounds 0 and 2
	/// yields 0 or 1, so 0 picks snd_glug1 and 1 picks snd_glug0.
	/// </summary>
	public virtual void watercoolerglug(){
		anims anim = GetComponent<anims>();
		anim.gotoAndPlay(bubbles, "glug");
		sndcontrol cnt = GetComponent<sndcontrol>();
		cnt.play((Mathf.Floor(Random.Range(0, 2)) == 0) ? this.snd_glug1 : this.snd_glug0, 100, 0);
	}


	/// <summary>
	/// Dispatches one phase string, and a string that matches no case does nothing. Components are
	/// fetched on every call, so this GameObject must carry scenarios_reuse, sndcontrol, anims and
	/// eyesfollowmouse.
	/// </summary>
	public virtual void  level (string phase){
		scenarios_reuse sce = GetComponent<scenarios_reuse>();
		sndcontrol cnt = GetComponent<sndcontrol>();

		anims anim = GetComponent<anims>();
		eyesfollowmouse eyes = GetComponent<eyesfollowmouse>();
		// Shared by every start_ case that toggles the two BUSTY plate sprites.
		GameObject plate = null;

		switch (phase)
		{
			// Entry phase: names the level 'work', then recurses into the start case for the
			// loaded scene, so scene 'work_watercooler' runs 'start_work_watercooler'.
			case "0":
				sce.setlevelnam("work");
				this.level("start_" + Application.loadedLevelName);
			break;

			case "start_work":
				// Set to 'mad' here and back to 'basic' only in the final outcome case.
				anim.retainer().mainmenumouth = "mad";
				cnt.play(bgaud, 100, 1);
				anim.gotoAndPlay(guy_mouth, "basic");
				anim.gotoAndPlay(bro_mouth, "basic");
				eyes.npc_botheyes("bro,mc_15_1,mc_15_1");

				// Exactly one plate sprite shows: the plain plate outside region 'jpn', and 'plate
				// breasts' in 'jpn'. GameObject.Find returns null for a missing path, and
				// GetComponent would then throw.
				plate = GameObject.Find("BUSTY/plate");
				// plateRenderer is declared in this case, but C# scopes it to the whole switch
				// block, so the later start_ cases assign and reuse it. Moving this declaration
				// breaks them.
				SpriteRenderer plateRenderer = plate.GetComponent<SpriteRenderer>();
				plateRenderer.enabled = sce.currentregion != "jpn";
				plate = GameObject.Find("BUSTY/plate breasts");
				plateRenderer = plate.GetComponent<SpriteRenderer>();
				plateRenderer.enabled = sce.currentregion == "jpn";
	
				anim.gotoAndPlay(busty_mouth, "basic");
				eyes.npc_botheyes("busty,mc_10_1,mc_10_1");
	
				if (sce.currentregion == "aus") {
					StartCoroutine(sce.textbox("Give 'em your presentation.", 0, textcolor, ""));
				} else {
					StartCoroutine(sce.textbox("Perform your office meeting presentation.", 0, textcolor, ""));
				}
				// The meeting goals are armed only when phase '1' runs.
				sce.levelphase = "1";
			break;

			case "1":
				// Goal slots for the meeting: slot 0, a stare at breasts, and slot 1, a stare at
				// the vision area, fail the scene; slot 2 fails if notes are read too long; slot 3
				// drives the look-away rhythm; slots 4 and 5 are the two feed goals counted by
				// goalcompleting.
				sce.cleargoals();
				sce.addgoal(0, (new Hash {
					{ "type", "stare" },
					{ "gaze", "breasts" },
					{ "time", 2000 },
					{ "otime", 2000 },
					{ "prog", 0 },
					{ "goal", "meetingbreasts" },
					{ "phaseless", 1 },
					{ "action", "gape" },
					{ "inaction", "basic" },
					{ "noand", 1 }
				}));
				sce.addgoal(1, (new Hash {
					{ "type", "stare" },
					{ "gaze", "vision" },
					{ "view", 1 },
					{ "time", 1500 },
					{ "otime", 1500 },
					{ "prog", 0 },
					{ "goal", "breakdown" },
					{ "phaseless", 1 },
					{ "action", "mad talk" },
					{ "inaction", "basic" },
					{ "noand", 1 }
				}));
				sce.addgoal(2, (new Hash {
					{ "type", "look" },
					{ "gaze", "notes" },
					{ "time", 2000 },
					{ "prog", 0 },
					{ "goal", "suckednotes" },
					{ "phaseless", 1 },
					{ "megatime", 0 },
					{ "noand", 1 }
				}));
				sce.addgoal(3, (new Hash {
					{ "type", "look" },
					{ "gaze", "else" },
					{ "time", 1 },
					{ "prog", 0 },
					{ "goal", "blownotes" },
					{ "phaseless", 1 }
				}));
				sce.addgoal(4, (new Hash {
					{ "type", "look" },
					{ "gaze", "busty" },
					{ "time", 2400 },
					{ "prog", 0 },
					{ "goal", "fedbusty" },
					{ "phaseless", 1 },
					{ "reaction", "bro,breasts_22_90,breasts_22_90" },
					{ "unreaction", "bro,mc_15_60,mc_15_60" }
				}));
 				sce.addgoal(5, (new Hash {
					{ "type", "look" },
					{ "gaze", "bro" },
					{ "time", 2400 },
					{ "prog", 0 },
					{ "goal", "fedbro" },
					{ "phaseless", 1 },
					{ "reaction", "busty,notes_10_90,notes_10_90" },
					{ "unreaction", "busty,mc_10_60,mc_10_60" }
				}));
				// Both feed goals must complete: fedbusty and fedbro each decrement this, from 2
				// to 1 to 0.
				goalcompleting = 2;
 				sce.levelphase = "2";
			break;

			case "fedbusty":
			case "fedbro":
				// Each branch plays that NPC's reaction and replaces its own slot with an empty
				// Hash, so the slot no longer holds its feed goal.
				if (phase == "fedbusty") {
					anim.gotoAndPlay(busty_mouth, "happy");
					eyes.npc_botheyes("bro,mc_15_60,mc_15_60");
					sce.addgoal(4, new Hash());
				} else {
					eyes.npc_botheyes("busty,mc_10_60,mc_10_60");
					anim.gotoAndPlay(bro_mouth, "happy");
					sce.addgoal(5, new Hash());
				}
				goalcompleting--;
				// With both feed goals done, the rest are cleared and timeforce(1200, 1) under
				// phase '2' leads to '2_timeout'.
				if (goalcompleting == 0) {
					sce.cleargoals();
					sce.timeforce(1200, 1);
				}
			break;

			case "blownotes":
				// Fires when the player looks away from the notes. spent is how much of goal 2's
				// 2000 countdown was used: a remaining 1400 gives spent 600. With spent 0, nothing
				// changes.
				int spent = 2000 - sce.getgoalint(2, "time");
				if (spent == 0) {
					break;
				}
				// Resets goal 2's countdown to 2000 and adds spent to its running megatime. Slot 3
				// is then emptied and slot 6 requires gaze 'and' for the same spent time, 600 in
				// the example.
				sce.changegoal(2, "time", null, 2000);
				sce.changegoal(2, "megatime", null, spent + sce.getgoalint(2, "megatime"));
				sce.addgoal(3, new Hash());
				sce.addgoal(6, (new Hash {
					{ "type", "look" },
					{ "gaze", "and" },
					{ "time", spent },
					{ "prog", 0 },
					{ "goal", "blowednotes" },
					{ "phaseless", 1 },
					{ "action", "basic talk" },
					{ "inaction", "basic" }
				}));
				
			break;

			case "blowednotes":
				// Re-arms the look-away goal in slot 3 while total reading time stays under 9000.
				// After fifteen spells of 600, megatime reaches 9000 and the scene fails with the
				// eye contact message.
				if (sce.getgoalint(2, "megatime") < 9000) {
					sce.addgoal(3, (new Hash {
						{ "type", "look" },
						{ "gaze", "else" },
						{ "time", 1 },
						{ "prog", 0 },
						{ "goal", "blownotes" },
						{ "phaseless", 1 }
					}));
				} else {
					anim.gotoAndPlay(guy_mouth, "basic");
				 	sce.clearphase();
					if (sce.currentregion == "aus") {
						StartCoroutine(sce.textbox("Ya 'aveta look your workmates in the eye.", 1, Color.white, ""));
					} else {
						StartCoroutine(sce.textbox("You need to make eye contact with your coworkers.", 1, Color.white, ""));
					}
				}
			break;

			// Goal 2's notes countdown ran out before a look away reset it. The fourth textbox
			// argument carries the rhythm hint.
			case "suckednotes":
				anim.gotoAndPlay(busty_mouth, "mad");
				anim.gotoAndPlay(bro_mouth, "mad");

			 	sce.clearphase();
				if (sce.currentregion == "aus") {
					StartCoroutine(sce.textbox("That the quickest you can read, boofhead?", 1, Color.white, "Find a good note reading rhythm."));
				} else {
					StartCoroutine(sce.textbox("You need to read your notes quicker.", 1, Color.white, "Find a good note reading rhythm."));
				}
			break;

			case "breakdown":
			 	// Failure cases call clearphase and show a textbox with 1 and white text, a
			 	// pattern shared by every failure below.
			 	sce.clearphase();
				if (sce.currentregion == "aus") {
					StartCoroutine(sce.textbox("Calm down, ya gumby. This isn't hard yakka, just read your notes.", 1, Color.white, ""));

				} else {
					StartCoroutine(sce.textbox("Calm down. Relax. It's just public speaking. Simply relay your notes to your coworkers.", 1, Color.white, ""));
				}
			break;

			case "meetingbreasts":
				anim.gotoAndPlay(guy_mouth, "gape");

			 	sce.clearphase();
				if (sce.currentregion == "aus") {
					StartCoroutine(sce.textbox("Fair dinkum.", 1, Color.white, ""));
				} else {
					StartCoroutine(sce.textbox("Indeed.", 1, Color.white, ""));
				}
			break;

			// Meeting success; levelphase '3' then loads the first water-cooler scene.
			case "2_timeout":
	 			anim.gotoAndPlay(guy_mouth, "happy");
				sce.clearphase();
				if (sce.currentregion == "aus") {
					StartCoroutine(sce.textbox("Piece of piss. Call it a day.", 0, textcolor, ""));
				} else {
					StartCoroutine(sce.textbox("You've successfully given your presentation.", 0, textcolor, ""));
				}
				sce.levelphase = "3";
			break;


			case "3":
				// Stops the meeting music before loading; the next scene restarts bgaud with 80.
				cnt.stop(bgaud);
				Application.LoadLevel("work_watercooler");
			break;

			case "start_work_watercooler":
				cnt.play(bgaud, 80, 1);
				anim.gotoAndPlay(guy_mouth, "basic");
				anim.gotoAndPlay(bro_mouth, "basic");
				eyes.npc_botheyes("bro,antimc_15_1,antimc_15_1");

				if (sce.currentregion == "aus") {
					StartCoroutine(sce.textbox("Have a laugh with this cunt to become mates.", 0, textcolor, ""));
				} else {
					StartCoroutine(sce.textbox("Become friendly with your coworker by making him laugh.", 0, textcolor, ""));
				}
				sce.levelphase = "4";
			break;

			case "4":
				this.watercoolerglug();
				sce.cleargoals();
				// Slot 0 needs the vision area held for 1200 to get the coworker's attention.
				sce.addgoal(0, (new Hash {
					{ "type", "look" },
					{ "gaze", "vision" },
					{ "view", 1 },
					{ "time", 1200 },
					{ "prog", 0 },
					{ "goal", "getattention" }
				}));
				sce.levelphase = "5";
			break;

			// The coworker turns to the player, and a short timer under phase '5' leads to
			// '5_timeout'.
			case "5_getattention":
				sce.cleargoals();
				eyes.npc_botheyes("bro,mc_15_200,mc_15_200");
				sce.timeforce(500, 1);
			break;

			case "5_timeout":
			case "uncrossedeyes":
				// On '5_timeout' only, phase 6 starts and slot 4 arms a glance goal needing 2
				// left-right glances. Both paths then arm slot 0 to detect crossed eyes and leave
				// slot 4 untouched.
				if (phase == "5_timeout") {
					sce.cleargoals();
					sce.levelphase = "6";
					sce.addgoal(4, (new Hash {
						{ "type", "glancebetween" },
						{ "gaze", "left,right" },
						{ "count", 2 },
						{ "prog", 0 },
						{ "goal", "goal" }
					}));
				}

				anim.gotoAndPlay(guy_mouth, "basic");

				sce.addgoal(0, (new Hash {
					{ "type", "look" },
					{ "gaze", "vision" },
					{ "view", 1 },
					{ "time", 1 },
					{ "prog", 0 },
					{ "goal", "crossedeyes" },
					{ "phaseless", 1 }
				}));
				// Slots 1 and 2 are emptied and slot 3 holds only a gaze, so the left and right
				// reactions exist only while the eyes are crossed.
				sce.addgoal(1, new Hash());
				sce.addgoal(2, new Hash());
				sce.addgoal(3, (new Hash {
					{ "gaze", "else" }
				}));
			break;

			case "crossedeyes":
				// Toggles with 'uncrossedeyes': slot 0 becomes an antilook goal that fires once
				// the vision gaze breaks, and slots 1 and 2 give mad talk to the left and happy
				// talk to the right.
				sce.addgoal(0, (new Hash {
					{ "type", "antilook" },
					{ "gaze", "vision" },
					{ "view", 1 },
					{ "time", 1 },
					{ "prog", 0 },
					{ "goal", "uncrossedeyes" },
					{ "phaseless", 1 }
				}));

				sce.addgoal(1, (new Hash {
					{ "gaze", "left" },
					{ "action", "mad talk" }
				}));

				sce.addgoal(2, (new Hash {
					{ "gaze", "right" },
					{ "action", "happy talk" }
				}));

				sce.addgoal(3, new Hash());
			break;

			case "6_goal":
				// The first glance goal is done. Slot 4 is re-armed needing 4 glances, and phase 7
				// makes its completion arrive as '7_goal'.
				anim.gotoAndPlay(bro_mouth, "happy");
				sce.addgoal(4, (new Hash {
					{ "type", "glancebetween" },
					{ "gaze", "left,right" },
					{ "count", 4 },
					{ "prog", 0 },
					{ "goal", "goal" }
				}));

				sce.levelphase = "7";
			break;

			case "7_goal":
				anim.gotoAndPlay(bro_mouth, "laugh");
				// Clears goals so nothing else fires during the laugh; timeforce(800, 1) leads to
				// '7_timeout'.
				sce.cleargoals();
				sce.timeforce(800, 1);
			break;

			case "7_timeout":
				sce.clearphase();
				if (sce.currentregion == "aus") {
					StartCoroutine(sce.textbox("You got this dumbcunt to laugh just by acting like a dag.", 0, textcolor, ""));
				} else {
					StartCoroutine(sce.textbox("You've successfully made him laugh.", 0, textcolor, ""));
				}
				sce.levelphase = "8";
			break;

			case "8":
				Application.LoadLevel("work_watercooler2");
			break;

			case "start_work_watercooler2":
				// Uses the same plate toggle as start_work.
				anim.gotoAndPlay(guy_mouth, "happy");
				anim.gotoAndPlay(bro_mouth, "happy");
				eyes.npc_botheyes("bro,busty_15_1,busty_15_1");

				plate = GameObject.Find("BUSTY/plate");
				plateRenderer = plate.GetComponent<SpriteRenderer>();
				plateRenderer.enabled = sce.currentregion != "jpn";

				plate = GameObject.Find("BUSTY/plate breasts");
				plateRenderer = plate.GetComponent<SpriteRenderer>();
				plateRenderer.enabled = sce.currentregion == "jpn";

				anim.gotoAndPlay(busty_mouth, "happy");
				eyes.npc_botheyes("busty,boss_10_1,boss_10_1");
	
				if (sce.currentregion == "aus") {
					StartCoroutine(sce.textbox("Get him cacking again.", 0, textcolor, ""));
				} else {
					StartCoroutine(sce.textbox("Make him laugh again.", 0, textcolor, ""));
				}
				sce.levelphase = "9";
			break;

			case "9":
				anim.gotoAndPlay(busty_mouth, "happy talk");
				sce.cleargoals();

				// Slot 0 needs breasts watched for 2000 while bro reacts. Slot 1 times staring
				// elsewhere, 3000 and then 2500 via boring1, before failing as boring2.
				sce.addgoal(0, (new Hash {
					{ "type", "look" },
					{ "gaze", "breasts" },
					{ "time", 2000 },
					{ "prog", 0 },
					{ "goal", "getattention" },
					{ "reaction", "bro,breasts_18_50,breasts_18_50" },
					{ "unreaction", "bro,busty_15_90,busty_15_90" }
				}));

				sce.addgoal(1, (new Hash {
					{ "type", "stare" },
					{ "gaze", "else" },
					{ "time", 3000 },
					{ "otime", 3000 },
					{ "prog", 0 },
					{ "goal", "boring1" },
					{ "phaseless", 1 }
				}));

				sce.levelphase = "10";
			break;

			case "boring1":
				anim.gotoAndPlay(bro_mouth, "basic");
				sce.addgoal(1, (new Hash {
					{ "type", "stare" },
					{ "gaze", "else" },
					{ "time", 2500 },
					{ "otime", 2500 },
					{ "prog", 0 },
					{ "goal", "boring2" },
					{ "phaseless", 1 }
				}));
			break;

			case "boring2":
				eyes.npc_botheyes("bro,antimc_15_300,antimc_15_300");
				sce.clearphase();
				if (sce.currentregion == "aus") {
					StartCoroutine(sce.textbox("Bored shitless.", 1, Color.white, "Boobies."));
				} else {
					StartCoroutine(sce.textbox("He got bored of you.", 1, Color.white, "Boobies."));
				}
			break;

			case "breastscaught":
				sce.clearphase();
				if (sce.currentregion == "aus") {
					StartCoroutine(sce.textbox("Sexual harrassment in the workplace is unacceptable.", 1, Color.white, "Quickly look away when she notices."));
				} else {
					StartCoroutine(sce.textbox("That's sexual harrassment.", 1, Color.white, "Quickly look away when she notices."));
				}
			break;

			case "10_getattention":
				// Rounds 10 to 12 tighten the check: busty watches the player while a
				// breastscaught goal fails the scene after 500, then 400, then 300 of looking. The
				// timer that ends each round grows from 1500 to 2000 to 2500.
				anim.gotoAndPlay(busty_mouth, "basic");
				eyes.npc_botheyes("busty,mc_10_300,mc_10_300");
				anim.gotoAndPlay(bro_mouth, "happy");
				eyes.npc_botheyes("bro,water_15_120,water_15_120");

				sce.addgoal(0, (new Hash {
					{ "type", "look" },
					{ "gaze", "breasts" },
					{ "time", 500 },
					{ "prog", 0 },
					{ "goal", "breastscaught" },
					{ "phaseless", 1 }
				}));

				sce.timeforce(1500, 1);
			break;

			case "10_timeout":
				eyes.npc_botheyes("busty,boss_10_50,boss_10_50");
				anim.gotoAndPlay(busty_mouth, "happy talk");

				// Re-arms getattention at 1800 and advances the phase number, so the next
				// attention event arrives as '11_getattention'.
				sce.addgoal(0, (new Hash {
					{ "type", "look" },
					{ "gaze", "breasts" },
					{ "time", 1800 },
					{ "prog", 0 },
					{ "goal", "getattention" },
					{ "reaction", "bro,breasts_18_50,breasts_18_50" },
					{ "unreaction", "bro,busty_15_90,busty_15_90" }
				}));

				sce.levelphase = "11";
			break;

			case "11_getattention":
				anim.gotoAndPlay(busty_mouth, "basic");
				eyes.npc_botheyes("busty,mc_10_200,mc_10_200");
				anim.gotoAndPlay(bro_mouth, "happy2");
				eyes.npc_botheyes("bro,water_15_120,water_15_120");

				sce.addgoal(0, (new Hash {
					{ "type", "look" },
					{ "gaze", "breasts" },
					{ "time", 400 },
					{ "prog", 0 },
					{ "goal", "breastscaught" },
					{ "phaseless", 1 }
				}));

				sce.timeforce(2000, 1);
			break;

			case "11_timeout":
				eyes.npc_botheyes("busty,boss_10_50,boss_10_50");
				anim.gotoAndPlay(busty_mouth, "basic talk");

				sce.addgoal(0, (new Hash {
					{ "type", "look" },
					{ "gaze", "breasts" },
					{ "time", 1800 },
					{ "prog", 0 },
					{ "goal", "getattention" },
					{ "reaction", "bro,breasts_18_50,breasts_18_50" },
					{ "unreaction", "bro,busty_15_90,busty_15_90" }
				}));
				sce.levelphase = "12";
			break;

			case "12_getattention":
				anim.gotoAndPlay(busty_mouth, "mad");
				eyes.npc_botheyes("busty,mc_10_100,mc_10_100");
				eyes.npc_botheyes("bro,water_15_120,water_15_120");

				sce.addgoal(0, (new Hash {
					{ "type", "look" },
					{ "gaze", "breasts" },
					{ "time", 300 },
					{ "prog", 0 },
					{ "goal", "breastscaught" },
					{ "phaseless", 1 }
				}));

				sce.timeforce(2500, 1);
 			break;

			case "12_timeout":
				// Clears goals to end the caught check, then chains timers of 700 and 1500 through
				// phases 13 and 14 to the success message.
				sce.cleargoals();
				eyes.npc_botheyes("busty,boss_10_50,boss_10_50");

				sce.timeforce(700, 1);
				sce.levelphase = "13";
			break;

			case "13_timeout":
				eyes.npc_botheyes("bro,mc_15_60,mc_15_60");
				anim.gotoAndPlay(bro_mouth, "laugh");

				sce.timeforce(1500, 1);
				sce.levelphase = "14";
			break;

			case "14_timeout":
				sce.clearphase();
				if (sce.currentregion == "aus") {
					StartCoroutine(sce.textbox("You're good mates now.", 0, textcolor, ""));
				} else {
					StartCoroutine(sce.textbox("You've gained a friend in the office.", 0, textcolor, ""));
				}
				sce.levelphase = "15";
			break;


			case "15":
				// Loads the third water-cooler scene.
				Application.LoadLevel("work_watercooler3");
			break;

			case "start_work_watercooler3":
				anim.gotoAndPlay(guy_mouth, "happy");
				anim.gotoAndPlay(bro_mouth, "happy");
				eyes.npc_botheyes("bro,busty_15_1,busty_15_1");
				plate = GameObject.Find("BUSTY/plate");
				plateRenderer = plate.GetComponent<SpriteRenderer>();
				plateRenderer.enabled = sce.currentregion != "jpn";

				plate = GameObject.Find("BUSTY/plate breasts");
				plateRenderer = plate.GetComponent<SpriteRenderer>();
				plateRenderer.enabled = sce.currentregion == "jpn";

				anim.gotoAndPlay(busty_mouth, "happy");
				eyes.npc_botheyes("busty,boss_10_1,boss_10_1");
				anim.gotoAndPlay(boss_mouth, "happy");
				eyes.npc_botheyes("boss,,busty_20_1");
	
				if (sce.currentregion == "aus") {
					StartCoroutine(sce.textbox("Give it one more go before smoko's over, ya madcunt.", 0, textcolor, ""));
				} else {
					StartCoroutine(sce.textbox("Solidify your new friendship with one more funny.", 0, textcolor, ""));
				}
				sce.levelphase = "16";
			break;

			case "16":
			case "17_timeout":
				// Shared entry of a loop. '16' arms the fixed goals once, and both '16' and
				// '17_timeout' re-arm slot 2 and set phase 18. The loop runs through phases 18,
				// 19, 20 and 21, then back through '17_timeout', until slapboss or slapmc ends it.
				if (phase == "16") {
					sce.cleargoals();

					sce.addgoal(0, new Hash());

					sce.addgoal(3, (new Hash {
						{ "gaze", "else" }
					}));

					// A phaseless stare at breasts for 1000, judged against bosseye with
					// inverteye, ends the loop as 'slapboss' in any phase.
					sce.addgoal(4, (new Hash {
						{ "type", "stare" },
						{ "gaze", "breasts" },
						{ "time", 1000 },
						{ "otime", 1000 },
						{ "prog", 0 },
						{ "goal", "slapboss" },
						{ "phaseless", 1 },
						{ "eye", "bosseye" },
						{ "inverteye", 1 }
					}));

					// Slot 5 lacks phaseless, so it arrives as '18_elsereset' and re-arms slot 3.
					sce.addgoal(5, (new Hash {
						{ "type", "look" },
						{ "gaze", "else" },
						{ "time", 1 },
						{ "prog", 0 },
						{ "goal", "elsereset" }
					}));
				}

				sce.addgoal(1, new Hash());

 				sce.addgoal(2, (new Hash {
					{ "type", "stare" },
					{ "gaze", "busty" },
					{ "time", 1400 },
					{ "otime", 1400 },
					{ "prog", 0 },
					{ "goal", "goal" },
					{ "eye", "bosseye" },
					{ "inverteye", 1 }
				}));

				anim.gotoAndPlay(busty_mouth, "happy talk");

				sce.levelphase = "18";
			break;

			case "18_elsereset":
				sce.addgoal(3, (new Hash {
					{ "gaze", "else" }
				}));
			break;

			case "18_goal":
				// The busty stare goal is met: slots 2 and 3 are emptied, slot 1 gets the else
				// gaze, and the boss starts talking before timeforce(1200, 1) opens phase 19.
				sce.addgoal(2, new Hash());
				sce.addgoal(3, new Hash());
				sce.addgoal(1, (new Hash {
					{ "gaze", "else" }
				}));

				this.watercoolerglug();
				anim.gotoAndPlay(busty_mouth, "happy");
				eyes.npc_botheyes("busty,water_10_60,water_10_60");
				anim.gotoAndPlay(boss_mouth, "happy talk");
				eyes.npc_botheyes("boss,,breasts_20_30");

				sce.timeforce(1200, 1);
				sce.levelphase = "19";
			break;

			case "19_timeout":
				// Opens a window of 600 in which staring at breasts while busty looks at the
				// player fails as 'slapmc'. '20_timeout' after 1000 empties slot 0 again.
				sce.addgoal(0, (new Hash {
					{ "type", "stare" },
					{ "gaze", "breasts" },
					{ "time", 600 },
					{ "otime", 600 },
					{ "prog", 0 },
					{ "goal", "slapmc" },
					{ "phaseless", 1 }
				}));
				eyes.npc_botheyes("busty,mc_10_60,mc_10_60");
				anim.gotoAndPlay(busty_mouth, "basic");

				sce.timeforce(1000, 1);
				sce.levelphase = "20";
			break;

			case "20_timeout":
				sce.addgoal(0, new Hash());
				anim.gotoAndPlay(busty_mouth, "happy");
				eyes.npc_botheyes("boss,,busty_20_50");

				sce.timeforce(120, 1);
				sce.levelphase = "21";
			break;

			case "21_timeout":
				anim.gotoAndPlay(boss_mouth, "happy");
				eyes.npc_botheyes("busty,boss_10_60,boss_10_60");
				sce.timeforce(120, 1);

				// Setting phase '17' makes this timer fire '17_timeout', which re-enters the
				// shared case above.
				sce.levelphase = "17";
			break;

			case "slapmc":
				sce.clearphase();
				if (sce.currentregion == "aus") {
					StartCoroutine(sce.textbox("Sexual harrassment in the workplace is unacceptable.", 1, Color.white, ""));
				} else {
					StartCoroutine(sce.textbox("That's sexual harrassment.", 1, Color.white, ""));
				}
			break;

			case "slapboss":
				// Moves straight to the fourth water-cooler scene.
				Application.LoadLevel("work_watercooler4");
			break;

			case "start_work_watercooler4":
				eyes.testingnow = true;
				sce.cleargoals();
				cnt.play(smash, 100, 0);
				anim.gotoAndPlay(guy_mouth, "happy2");
				anim.gotoAndPlay(bro_mouth, "happy2");
				eyes.npc_botheyes("bro,boss_15_1,boss_15_1");

				plate = GameObject.Find("BUSTY/plate");
				plateRenderer = plate.GetComponent<SpriteRenderer>();
				plateRenderer.enabled = sce.currentregion != "jpn";

				plate = GameObject.Find("BUSTY/plate breasts");
				plateRenderer = plate.GetComponent<SpriteRenderer>();
				plateRenderer.enabled = sce.currentregion == "jpn";

				anim.gotoAndPlay(busty_mouth, "mad2");
				eyes.npc_botheyes("busty,boss_10_1,boss_10_1");
				anim.gotoAndPlay(boss_mouth, "basic2");
				eyes.npc_botheyes("boss,,bosslook_10_1");

				// Timers of 3000 and 2000 carry the two closing scenes through '30_timeout' and
				// '31_timeout' without player goals.
				sce.timeforce(3000, 1);
				sce.levelphase = "30";
			break;

			case "30_timeout":
				Application.LoadLevel("work_watercooler5");
			break;

			case "start_work_watercooler5":
				eyes.testingnow = true;
				anim.gotoAndPlay(guy_mouth, "basic");
				anim.gotoAndPlay(bro_mouth, "basic");
				eyes.npc_botheyes("bro,boss_15_1,boss_15_1");
				plate = GameObject.Find("BUSTY/plate");
				plateRenderer = plate.GetComponent<SpriteRenderer>();
				plateRenderer.enabled = sce.currentregion != "jpn";

				plate = GameObject.Find("BUSTY/plate breasts");
				plateRenderer = plate.GetComponent<SpriteRenderer>();
				plateRenderer.enabled = sce.currentregion == "jpn";

				anim.gotoAndPlay(busty_mouth, "mad talk");
				eyes.npc_botheyes("busty,boss_10_1,boss_10_1");
				anim.gotoAndPlay(boss_mouth, "gape");
				eyes.npc_botheyes("boss,,bosslook_10_1");

				sce.timeforce(2000, 1);
				sce.levelphase = "31";
			break;

			case "31_timeout":
				// Final outcome: sets body and the main-menu fields on the anims retainer, shows
				// the closing text with 2, then calls multiprogress with 'funeral'.
				sce.body = "_business";
				anim.retainer().mainmenumouth = "basic";

				sce.clearphase();
				if (sce.currentregion == "aus") {
					StartCoroutine(sce.textbox("What a larrikin you are.\nYou gave your boss a farkin' heart attack.", 2, textcolor, ""));
				} else {
					StartCoroutine(sce.textbox("Congratulations.\nYour boss had a heart attack.", 2, textcolor, ""));
				}
				anim.retainer().mainmenumouth = "basic";

				anim.retainer().mainmenushadow = true;
				sce.multiprogress(9, "funeral", 1, 2);
			break;
		}
	}
}
