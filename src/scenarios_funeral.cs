/*
 * Runs a funeral level that spans the scenes funeral, funeral2, funeral3 and funeral4 as a state
 * machine keyed by strings. Update polls scenarios_reuse.levelphaser each frame and hands any
 * queued value to level. level switches on that string, updates the sibling anims, eyesfollowmouse
 * and sndcontrol components, and fills numbered goal slots on scenarios_reuse. It then sets
 * levelphase so later events reach the next branch. Labels such as "3_goalA" or "16_timeout" pair
 * a levelphase value with a goal name or timeout, while goals added with "phaseless" arrive as
 * bare labels such as "asshat".
 */
#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Expects scenarios_reuse, sndcontrol, anims and eyesfollowmouse on the same GameObject, because
/// every call fetches them with GetComponent and uses them without a null check.
/// </summary>
[System.Serializable]
public class scenarios_funeral : MonoBehaviour
{
	/// <summary>
	/// Background clip. It is started in start_funeral with a third argument of 0 and again in
	/// start_funeral4 with 1.
	/// </summary>
	public AudioClip bgaud;
	
	/// <summary>
	/// Colour for prompts, quotes and the final message. The failure messages pass Color.white
	/// instead.
	/// </summary>
	public Color textcolor;
	
	/// <summary>
	/// Mouth objects whose animation state anims.gotoAndPlay switches by name, for example "mad",
	/// "basic talk" or "happy".
	/// </summary>
	public GameObject guy_mouth;
	
	public GameObject busty_mouth;
	
	public GameObject bro_mouth;
	
	public GameObject girl_mouth;
	
	/// <summary>
	/// Full eye movement limit written into eyesfollowmouse.eyesmax. An eye counts as "popped" once
	/// its limit equals this value exactly, which the != and == tests in moveeyedist and the
	/// eye-pop branch depend on.
	/// </summary>
	public float eyemax;
	
	/// <summary>
	/// Hidden in start_funeral4 and 18_goal and shown again in 13_timeout, so it is visible only
	/// during the phases 14 to 18 exchange.
	/// </summary>
	public GameObject bro;
	
	/// <summary>
	/// Counts completions of phase 3's two goals. Each of 3_goalA and 3_goalB adds one, and the
	/// stage ends when the count reaches 2.
	/// </summary>
	private int goalcompleting;
	
	/// <summary>
	/// Builds a goal Hash from alternating key, value arguments. For example, ("gaze", "else")
	/// gives one entry, gaze → else.
	/// </summary>
	private static Hash goalhash(params object[] pairs)
	{
		Hash hash = new Hash();
		// The i + 1 bound drops a trailing key that has no value, so an odd-length list never
		// reads past the array.
		for (int i = 0; i + 1 < pairs.Length; i += 2)
		{
			hash.Add(pairs[i], pairs[i + 1]);
		}
		return hash;
	}
	
	/// <summary>
	/// Each frame, dispatches at most one queued phase from scenarios_reuse to level.
	/// </summary>
	public virtual void Update()
	{
		scenarios_reuse scenarios_reuse = this.GetComponent<scenarios_reuse>();
		if (scenarios_reuse.levelphaser != null)
		{
			this.level(scenarios_reuse.levelphaser);
			// Cleared only after level returns, so each queued value is handled once and not again
			// on the next frame.
			scenarios_reuse.levelphaser = null;
		}
	}
	
	/// <summary>
	/// Single entry point for every phase, goal result and timeout. Branches may call level again
	/// with a built label, and most end by setting levelphase and goal slots for the next event.
	/// </summary>
	public virtual void level(string phase)
	{
		scenarios_reuse scenarios_reuse = this.GetComponent<scenarios_reuse>();
		sndcontrol sndcontrol = this.GetComponent<sndcontrol>();
		anims anims = this.GetComponent<anims>();
		eyesfollowmouse eyesfollowmouse = this.GetComponent<eyesfollowmouse>();
		// Reused for each sprite lookup in the region-dependent plate swaps.
		GameObject plate = null;
		switch (phase)
		{
		case "0":
			scenarios_reuse.setlevelnam("funeral");
			// Goes straight to the start branch of whichever scene is loaded. Only funeral to
			// funeral4 have "start_" cases; another scene name matches no case and does nothing.
			this.level("start_" + Application.loadedLevelName);
			break;
		case "start_funeral":
			anims.retainer().mainmenumouth = "mad";
			sndcontrol.play(this.bgaud, 100, 0);
			anims.gotoAndPlay(this.guy_mouth, "mad");
			// A limit of 0 on both eyes keeps them still until moveeyedist or an eye pop raises
			// the limit.
			eyesfollowmouse.eyesmax[0] = 0;
			eyesfollowmouse.eyesmax[1] = 0;
			eyesfollowmouse.eyesinvert[0] = true;
			eyesfollowmouse.eyesinvert[1] = false;
			eyesfollowmouse.mousemoveupdate();
			if (scenarios_reuse.currentregion == "aus")
			{
				// Each text choice here tests currentregion for "aus" and falls back to the
				// general wording. The second textbox argument is 0 on prompts and quotes, 1 on
				// every failure message and 2 on the final message.
				this.StartCoroutine(scenarios_reuse.textbox("He carked it. Pay your respects.", 0, this.textcolor, string.Empty));
			}
			else
			{
				this.StartCoroutine(scenarios_reuse.textbox("Pay your respects.", 0, this.textcolor, string.Empty));
			}
			scenarios_reuse.levelphase = "1";
			break;
		case "1":
			scenarios_reuse.cleargoals();
			// Slots 0 and 1 wait for a look at each eye and pop it. Slot 2 sends a stare at
			// "vision" to the asshat failure. Slot 3 repeatedly calls moveeyedist.
			scenarios_reuse.addgoal(0, goalhash("type", "look", "gaze", "lefteye", "time", 3500, "prog", 0, "goal", "lefteyepop", "phaseless", 1));
			scenarios_reuse.addgoal(1, goalhash("type", "look", "gaze", "righteye", "time", 3500, "prog", 0, "goal", "righteyepop", "phaseless", 1));
			scenarios_reuse.addgoal(2, goalhash("type", "stare", "gaze", "vision", "view", 1, "time", 1500, "otime", 1500, "prog", 0, "goal", "asshat", "phaseless", 1));
			scenarios_reuse.addgoal(3, goalhash("type", "look", "gaze", "and", "time", 2, "prog", 1, "goal", "moveeyedist", "phaseless", 1));
			scenarios_reuse.levelphase = "2";
			break;
		case "asshat":
			scenarios_reuse.clearphase();
			if (scenarios_reuse.currentregion == "aus")
			{
				this.StartCoroutine(scenarios_reuse.textbox("You gonna have everyone spewing, taking the piss from him at his funeral.", 1, Color.white, string.Empty));
			}
			else
			{
				this.StartCoroutine(scenarios_reuse.textbox("It\'s impolite to imitate the disability of your dead boss at his funeral.", 1, Color.white, string.Empty));
			}
			break;
		// Grows each unpopped eye's limit from the time value of its pop goal. Example: a time of
		// 1500 gives remaining 1500, so the limit becomes 1500 / 3000 × eyemax, half of eyemax. A
		// time of 3500 gives −500, which is clamped to 0.
		case "moveeyedist":
			float fulltime = 3000f;
			float remaining = 0;
			// Eyes already at eyemax are skipped, so a popped eye is not shrunk back by this
			// scaling.
			if (eyesfollowmouse.eyesmax[0] != this.eyemax)
			{
				remaining = fulltime - scenarios_reuse.getgoalint(0, "time");
				remaining = remaining >= 0? remaining : 0;
				eyesfollowmouse.eyesmax[0] = remaining / fulltime * this.eyemax;
			}
			if (eyesfollowmouse.eyesmax[1] != this.eyemax)
			{
				remaining = fulltime - scenarios_reuse.getgoalint(1, "time");
				remaining = remaining >= 0? remaining : 0;
				eyesfollowmouse.eyesmax[1] = remaining / fulltime * this.eyemax;
			}
			eyesfollowmouse.mousemoveupdate();
			// Puts the same goal back into slot 3 so this branch keeps firing.
			scenarios_reuse.addgoal(3, goalhash("type", "look", "gaze", "and", "time", 2, "prog", 1, "goal", "moveeyedist", "phaseless", 1));
			break;
		case "lefteyepop":
		case "righteyepop":
			if (phase == "lefteyepop")
			{
				eyesfollowmouse.eyesmax[0] = this.eyemax;
				eyesfollowmouse.mousemoveupdate();
			}
			if (phase == "righteyepop")
			{
				eyesfollowmouse.eyesmax[1] = this.eyemax;
			}
			// An empty Hash in the popped eye's slot stops that goal from firing again.
			scenarios_reuse.addgoal(phase == "righteyepop"? 1 : 0, new Hash());
			// The scene moves on only when both limits are exactly eyemax, that is, after both pop
			// goals have fired in either order.
			if (eyesfollowmouse.eyesmax[0] == this.eyemax && eyesfollowmouse.eyesmax[1] == this.eyemax)
			{
				scenarios_reuse.cleargoals();
				// Both goals watch "mc" for 1400. Slot 0 carries the "inverteye" flag and the
				// other does not. Each names a talking "action" and a silent "inaction" mouth
				// state.
				scenarios_reuse.addgoal(0, goalhash("type", "look", "gaze", "mc", "time", 1400, "prog", 0, "goal", "goalA", "action", "mad talk", "inaction", "mad", "eye", "eyeL", "inverteye", 1));
				scenarios_reuse.addgoal(1, goalhash("type", "look", "gaze", "mc", "time", 1400, "prog", 0, "goal", "goalB", "action", "basic talk", "inaction", "mad", "eye", "eyeR"));
				scenarios_reuse.levelphase = "3";
			}
			break;
		case "3_goalA":
		case "3_goalB":
			if (phase == "3_goalA")
			{
				// The finished slot is emptied so that goal cannot count twice toward
				// goalcompleting.
				scenarios_reuse.addgoal(0, new Hash());
				this.goalcompleting++;
			}
			if (phase == "3_goalB")
			{
				scenarios_reuse.addgoal(1, new Hash());
				this.goalcompleting++;
			}
			if (this.goalcompleting == 2)
			{
				anims.gotoAndPlay(this.guy_mouth, "basic");
				scenarios_reuse.cleargoals();
				if (scenarios_reuse.currentregion == "aus")
				{
					this.StartCoroutine(scenarios_reuse.textbox("\"A top bloke.\"", 0, this.textcolor, string.Empty));
				}
				else
				{
					this.StartCoroutine(scenarios_reuse.textbox("\"A good person.\"", 0, this.textcolor, string.Empty));
				}
				scenarios_reuse.levelphase = "4";
			}
			break;
		case "4":
			Application.LoadLevel("funeral2");
			break;
		case "start_funeral2":
			eyesfollowmouse.testingnow = true;
			plate = GameObject.Find("BUSTY/plate");
			// The jpn region shows the "plate breasts" sprite and hides "plate"; every other
			// region does the reverse. The two sprites are always toggled as a pair.
			plate.GetComponent<SpriteRenderer>().enabled = (scenarios_reuse.currentregion == "jpn"? false : true);
			plate = GameObject.Find("BUSTY/plate breasts");
			plate.GetComponent<SpriteRenderer>().enabled = (scenarios_reuse.currentregion == "jpn"? true : false);
			anims.gotoAndPlay(this.busty_mouth, "mad");
			eyesfollowmouse.npc_botheyes("busty,breasts_10_1,breasts_10_1");
			// Unlike the first scene, both eyes start at the full limit, and only the left eye
			// starts inverted.
			eyesfollowmouse.eyesmax[0] = this.eyemax;
			eyesfollowmouse.eyesmax[1] = this.eyemax;
			eyesfollowmouse.eyesinvert[0] = true;
			eyesfollowmouse.eyesinvert[1] = false;
			eyesfollowmouse.mousemoveupdate();
			scenarios_reuse.cleargoals();
			// Slots 0 and 1 toggle the inversion of the left and right eye when the player stares
			// at "breasts". Slot 2 is set to gaze "else". Slots 3 and 4 are the stage goals.
			scenarios_reuse.addgoal(0, goalhash("type", "stare", "gaze", "breasts", "time", 300, "otime", 300, "prog", 0, "goal", "inverterL", "phaseless", 1, "eye", "eyeL", "inverteye", 0));
			scenarios_reuse.addgoal(1, goalhash("type", "stare", "gaze", "breasts", "time", 300, "otime", 300, "prog", 0, "goal", "inverterR", "phaseless", 1, "eye", "eyeR", "inverteye", 1));
			scenarios_reuse.addgoal(2, goalhash("gaze", "else"));
			scenarios_reuse.addgoal(3, goalhash("type", "stare", "gaze", "busty", "time", 1000, "otime", 1000, "prog", 0, "goal", "goalA", "eye", "eyeR", "inverteye", 0));
			scenarios_reuse.addgoal(4, goalhash("type", "stare", "gaze", "busty", "time", 1000, "otime", 1000, "prog", 0, "goal", "goalB", "eye", "eyeL", "inverteye", 0));
			scenarios_reuse.levelphase = "5";
			break;
		case "inverterR":
		case "inverterL":
			// Index 1 is the right eye and 0 the left, matching slots 0 and 1, the inverter goals
			// of this scene and funeral3.
			int inv = (phase == "inverterR"? 1 : 0);
			eyesfollowmouse.eyesinvert[inv] = (eyesfollowmouse.eyesinvert[inv]? false : true);
			// Keeps the goal's own "inverteye" flag in step with the eye's new state by flipping
			// it between 0 and 1.
			scenarios_reuse.changegoal(inv, "inverteye", null, (scenarios_reuse.getgoalint(inv, "inverteye") != 0? 0 : 1));
			eyesfollowmouse.mousemoveupdate();
			// Lets the current stage judge the new combination. Example: with levelphase "5" this
			// dispatches "inverter_5".
			this.level("inverter_" + scenarios_reuse.levelphase);
			break;
		case "inverter_5":
			// Each inverter_N branch tests for the same pair of inversions that the inverteye
			// values on that stage's slot 3 and 4 goals ask for. Here both are off, matching
			// inverteye 0 on both goals, so a change to one needs the other changed to match.
			if (!eyesfollowmouse.eyesinvert[0] && !eyesfollowmouse.eyesinvert[1])
			{
				eyesfollowmouse.npc_botheyes("busty,righteye_10_120,righteye_10_120");
				anims.gotoAndPlay(this.busty_mouth, "mad talk");
				// An empty slot 2 while the combination holds. Any other combination restores gaze
				// "else".
				scenarios_reuse.addgoal(2, new Hash());
			}
			else
			{
				eyesfollowmouse.npc_botheyes("busty,breasts_10_300,breasts_10_300");
				anims.gotoAndPlay(this.busty_mouth, "mad");
				scenarios_reuse.addgoal(2, goalhash("gaze", "else"));
			}
			break;
		// Puts the stage's stare goal back after its antistare goal has fired.
		case "5_resumegoalA":
			scenarios_reuse.addgoal(3, goalhash("type", "stare", "gaze", "busty", "time", 1000, "otime", 1000, "prog", 0, "goal", "goalA", "eye", "eyeR", "inverteye", 0));
			break;
		case "5_resumegoalB":
			scenarios_reuse.addgoal(4, goalhash("type", "stare", "gaze", "busty", "time", 1000, "otime", 1000, "prog", 0, "goal", "goalB", "eye", "eyeL", "inverteye", 0));
			break;
		case "5_goalA":
		case "5_goalB":
			if (phase == "5_goalA")
			{
				// A finished stare goal is replaced by a 500 antistare goal that leads back to
				// resumegoalA if the gaze leaves too early.
				scenarios_reuse.addgoal(3, goalhash("type", "antistare", "gaze", "busty", "time", 500, "otime", 500, "prog", 0, "goal", "resumegoalA", "eye", "eyeR", "inverteye", 0));
			}
			if (phase == "5_goalB")
			{
				scenarios_reuse.addgoal(4, goalhash("type", "antistare", "gaze", "busty", "time", 500, "otime", 500, "prog", 0, "goal", "resumegoalB", "eye", "eyeL", "inverteye", 0));
			}
			// With otime values as set here, stare goals carry 1000 and antistare goals 500. The
			// sum reaches exactly 1000 only when both slots hold antistare goals. Example: 500 +
			// 1000 = 1500 does not advance, but 500 + 500 does.
			if ((scenarios_reuse.getgoalint(4, "otime") + scenarios_reuse.getgoalint(3, "otime")) == 1000)
			{
				eyesfollowmouse.npc_botheyes("busty,breasts_10_120,breasts_10_120");
				anims.gotoAndPlay(this.busty_mouth, "happy");
				scenarios_reuse.levelphase = "6";
				scenarios_reuse.addgoal(2, goalhash("gaze", "else"));
				// Stage 6 wants both eyes inverted, so both new goals carry inverteye 1.
				scenarios_reuse.addgoal(3, goalhash("type", "stare", "gaze", "breasts", "time", 800, "otime", 800, "prog", 0, "goal", "goalA", "eye", "eyeR", "inverteye", 1));
				scenarios_reuse.addgoal(4, goalhash("type", "stare", "gaze", "busty", "time", 800, "otime", 800, "prog", 0, "goal", "goalB", "eye", "eyeL", "inverteye", 1));
			}
			break;
		case "inverter_6":
			// Needs both eyes inverted, matching inverteye 1 on both stage 6 goals.
			if (eyesfollowmouse.eyesinvert[0] && eyesfollowmouse.eyesinvert[1])
			{
				eyesfollowmouse.npc_botheyes("busty,sky_10_300,sky_10_300");
				anims.gotoAndPlay(this.busty_mouth, "happy talk");
				scenarios_reuse.addgoal(2, new Hash());
			}
			else
			{
				eyesfollowmouse.npc_botheyes("busty,breasts_10_120,breasts_10_120");
				anims.gotoAndPlay(this.busty_mouth, "happy");
				scenarios_reuse.addgoal(2, goalhash("gaze", "else"));
			}
			break;
		case "6_resumegoalA":
			scenarios_reuse.addgoal(3, goalhash("type", "stare", "gaze", "breasts", "time", 800, "otime", 800, "prog", 0, "goal", "goalA", "eye", "eyeR", "inverteye", 1));
			break;
		case "6_resumegoalB":
			scenarios_reuse.addgoal(4, goalhash("type", "stare", "gaze", "busty", "time", 800, "otime", 800, "prog", 0, "goal", "goalB", "eye", "eyeL", "inverteye", 1));
			break;
		case "6_goalA":
		case "6_goalB":
			if (phase == "6_goalA")
			{
				scenarios_reuse.addgoal(3, goalhash("type", "antistare", "gaze", "breasts", "time", 500, "otime", 500, "prog", 0, "goal", "resumegoalA", "eye", "eyeR", "inverteye", 1));
			}
			if (phase == "6_goalB")
			{
				scenarios_reuse.addgoal(4, goalhash("type", "antistare", "gaze", "busty", "time", 500, "otime", 500, "prog", 0, "goal", "resumegoalB", "eye", "eyeL", "inverteye", 1));
			}
			// Same check as stage 5. Here both slots holding antistare goals ends funeral2 with a
			// quote and levelphase "7".
			if ((scenarios_reuse.getgoalint(4, "otime") + scenarios_reuse.getgoalint(3, "otime")) == 1000)
			{
				anims.gotoAndPlay(this.busty_mouth, "happy");
				scenarios_reuse.cleargoals();
				if (scenarios_reuse.currentregion == "aus")
				{
					this.StartCoroutine(scenarios_reuse.textbox("\"A true blue legend.\"", 0, this.textcolor, string.Empty));
				}
				else
				{
					this.StartCoroutine(scenarios_reuse.textbox("\"Gone but not forgotten.\"", 0, this.textcolor, string.Empty));
				}
				scenarios_reuse.levelphase = "7";
			}
			break;
		case "7":
			Application.LoadLevel("funeral3");
			break;
		case "start_funeral3":
			eyesfollowmouse.testingnow = true;
			anims.gotoAndPlay(this.bro_mouth, "basic");
			// As in funeral2, both eyes start at the full limit, but here both start inverted.
			eyesfollowmouse.npc_botheyes("bro,righteye_15_1,righteye_15_1");
			eyesfollowmouse.eyesmax[0] = this.eyemax;
			eyesfollowmouse.eyesmax[1] = this.eyemax;
			eyesfollowmouse.eyesinvert[0] = true;
			eyesfollowmouse.eyesinvert[1] = true;
			eyesfollowmouse.mousemoveupdate();
			scenarios_reuse.cleargoals();
			scenarios_reuse.addgoal(0, goalhash("type", "stare", "gaze", "bro", "time", 300, "otime", 300, "prog", 0, "goal", "inverterL", "phaseless", 1, "eye", "eyeL", "inverteye", 1));
			scenarios_reuse.addgoal(1, goalhash("type", "stare", "gaze", "bro", "time", 300, "otime", 300, "prog", 0, "goal", "inverterR", "phaseless", 1, "eye", "eyeR", "inverteye", 1));
			scenarios_reuse.addgoal(2, goalhash("gaze", "else"));
			// Both stage goals stare "up", with inverteye 0 on the right-eye goal and 1 on the
			// left-eye goal.
			scenarios_reuse.addgoal(3, goalhash("type", "stare", "gaze", "up", "time", 1000, "otime", 1000, "prog", 0, "goal", "goalA", "eye", "eyeR", "inverteye", 0));
			scenarios_reuse.addgoal(4, goalhash("type", "stare", "gaze", "up", "time", 1000, "otime", 1000, "prog", 0, "goal", "goalB", "eye", "eyeL", "inverteye", 1));
			scenarios_reuse.levelphase = "8";
			break;
		case "inverter_8":
			// The left eye must be inverted and the right not, mirroring the stage 8 goal flags.
			if (eyesfollowmouse.eyesinvert[0] && !eyesfollowmouse.eyesinvert[1])
			{
				eyesfollowmouse.npc_botheyes("bro,up_15_300,up_15_300");
				anims.gotoAndPlay(this.bro_mouth, "basic talk");
				scenarios_reuse.addgoal(2, new Hash());
			}
			else
			{
				eyesfollowmouse.npc_botheyes("bro,righteye_15_120,righteye_15_120");
				anims.gotoAndPlay(this.bro_mouth, "basic");
				scenarios_reuse.addgoal(2, goalhash("gaze", "else"));
			}
			break;
		case "8_resumegoalA":
			scenarios_reuse.addgoal(3, goalhash("type", "stare", "gaze", "up", "time", 1000, "otime", 1000, "prog", 0, "goal", "goalA", "eye", "eyeR", "inverteye", 0));
			break;
		case "8_resumegoalB":
			scenarios_reuse.addgoal(4, goalhash("type", "stare", "gaze", "up", "time", 1000, "otime", 1000, "prog", 0, "goal", "goalB", "eye", "eyeL", "inverteye", 1));
			break;
		case "8_goalA":
		case "8_goalB":
			if (phase == "8_goalA")
			{
				scenarios_reuse.addgoal(3, goalhash("type", "antistare", "gaze", "up", "time", 500, "otime", 500, "prog", 0, "goal", "resumegoalA", "eye", "eyeR", "inverteye", 0));
			}
			if (phase == "8_goalB")
			{
				scenarios_reuse.addgoal(4, goalhash("type", "antistare", "gaze", "up", "time", 500, "otime", 500, "prog", 0, "goal", "resumegoalB", "eye", "eyeL", "inverteye", 1));
			}
			if ((scenarios_reuse.getgoalint(4, "otime") + scenarios_reuse.getgoalint(3, "otime")) == 1000)
			{
				eyesfollowmouse.npc_botheyes("bro,righteye_15_120,righteye_15_120");
				anims.gotoAndPlay(this.bro_mouth, "basic");
				scenarios_reuse.addgoal(2, goalhash("gaze", "else"));
				// Stage 9 swaps the flags, giving the right eye 1 and the left 0, and both goals
				// look "down".
				scenarios_reuse.addgoal(3, goalhash("type", "stare", "gaze", "down", "time", 1000, "otime", 1000, "prog", 0, "goal", "goalA", "eye", "eyeR", "inverteye", 1));
				scenarios_reuse.addgoal(4, goalhash("type", "stare", "gaze", "down", "time", 1000, "otime", 1000, "prog", 0, "goal", "goalB", "eye", "eyeL", "inverteye", 0));
				scenarios_reuse.levelphase = "9";
			}
			break;
		case "inverter_9":
			// Mirrors stage 9's flags: left not inverted, right inverted.
			if (!eyesfollowmouse.eyesinvert[0] && eyesfollowmouse.eyesinvert[1])
			{
				eyesfollowmouse.npc_botheyes("bro,down_15_300,down_15_300");
				anims.gotoAndPlay(this.bro_mouth, "basic talk");
				scenarios_reuse.addgoal(2, new Hash());
			}
			else
			{
				eyesfollowmouse.npc_botheyes("bro,righteye_15_120,righteye_15_120");
				anims.gotoAndPlay(this.bro_mouth, "basic");
				scenarios_reuse.addgoal(2, goalhash("gaze", "else"));
			}
			break;
		case "9_resumegoalA":
			scenarios_reuse.addgoal(3, goalhash("type", "stare", "gaze", "down", "time", 1000, "otime", 1000, "prog", 0, "goal", "goalA", "eye", "eyeR", "inverteye", 1));
			break;
		case "9_resumegoalB":
			scenarios_reuse.addgoal(4, goalhash("type", "stare", "gaze", "down", "time", 1000, "otime", 1000, "prog", 0, "goal", "goalB", "eye", "eyeL", "inverteye", 0));
			break;
		case "9_goalA":
		case "9_goalB":
			if (phase == "9_goalA")
			{
				scenarios_reuse.addgoal(3, goalhash("type", "antistare", "gaze", "down", "time", 500, "otime", 500, "prog", 0, "goal", "resumegoalA", "eye", "eyeR", "inverteye", 1));
			}
			if (phase == "9_goalB")
			{
				scenarios_reuse.addgoal(4, goalhash("type", "antistare", "gaze", "down", "time", 500, "otime", 500, "prog", 0, "goal", "resumegoalB", "eye", "eyeL", "inverteye", 0));
			}
			if ((scenarios_reuse.getgoalint(4, "otime") + scenarios_reuse.getgoalint(3, "otime")) == 1000)
			{
				eyesfollowmouse.npc_botheyes("bro,righteye_15_120,righteye_15_120");
				anims.gotoAndPlay(this.bro_mouth, "basic");
				scenarios_reuse.addgoal(2, goalhash("gaze", "else"));
				scenarios_reuse.addgoal(3, goalhash("type", "stare", "gaze", "down", "time", 1000, "otime", 1000, "prog", 0, "goal", "goalA", "eye", "eyeR", "inverteye", 1));
				// Stage 10 splits the directions, with the right eye "down", the left "up" and
				// both flags 1.
				scenarios_reuse.addgoal(4, goalhash("type", "stare", "gaze", "up", "time", 1000, "otime", 1000, "prog", 0, "goal", "goalB", "eye", "eyeL", "inverteye", 1));
				scenarios_reuse.levelphase = "10";
			}
			break;
		case "inverter_10":
			// Needs both eyes inverted, matching inverteye 1 on both stage 10 goals.
			if (eyesfollowmouse.eyesinvert[0] && eyesfollowmouse.eyesinvert[1])
			{
				eyesfollowmouse.npc_botheyes("bro,breasts_15_300,breasts_15_300");
				anims.gotoAndPlay(this.bro_mouth, "mad talk");
				scenarios_reuse.addgoal(2, new Hash());
			}
			else
			{
				eyesfollowmouse.npc_botheyes("bro,righteye_15_120,righteye_15_120");
				anims.gotoAndPlay(this.bro_mouth, "basic");
				scenarios_reuse.addgoal(2, goalhash("gaze", "else"));
			}
			break;
		case "10_resumegoalA":
			scenarios_reuse.addgoal(3, goalhash("type", "stare", "gaze", "down", "time", 1000, "otime", 1000, "prog", 0, "goal", "goalA", "eye", "eyeR", "inverteye", 1));
			break;
		case "10_resumegoalB":
			scenarios_reuse.addgoal(4, goalhash("type", "stare", "gaze", "up", "time", 1000, "otime", 1000, "prog", 0, "goal", "goalB", "eye", "eyeL", "inverteye", 1));
			break;
		case "10_goalA":
		case "10_goalB":
			if (phase == "10_goalA")
			{
				scenarios_reuse.addgoal(3, goalhash("type", "antistare", "gaze", "down", "time", 500, "otime", 500, "prog", 0, "goal", "resumegoalA", "eye", "eyeR", "inverteye", 1));
			}
			if (phase == "10_goalB")
			{
				scenarios_reuse.addgoal(4, goalhash("type", "antistare", "gaze", "up", "time", 500, "otime", 500, "prog", 0, "goal", "resumegoalB", "eye", "eyeL", "inverteye", 1));
			}
			// Both slots holding antistare goals ends funeral3 with a quote and levelphase "11".
			if ((scenarios_reuse.getgoalint(4, "otime") + scenarios_reuse.getgoalint(3, "otime")) == 1000)
			{
				anims.gotoAndPlay(this.bro_mouth, "basic");
				scenarios_reuse.cleargoals();
				if (scenarios_reuse.currentregion == "aus")
				{
					this.StartCoroutine(scenarios_reuse.textbox("\"What a rort, he didn\'t get a fair go.\"", 0, this.textcolor, string.Empty));
				}
				else
				{
					this.StartCoroutine(scenarios_reuse.textbox("\"Taken too soon.\"", 0, this.textcolor, string.Empty));
				}
				scenarios_reuse.levelphase = "11";
			}
			break;
		case "11":
			Application.LoadLevel("funeral4");
			break;
		case "start_funeral4":
			// The clip restarts here with a third argument of 1, where start_funeral passed 0.
			sndcontrol.play(this.bgaud, 100, 1);
			anims.gotoAndPlay(this.guy_mouth, "basic");
			plate = GameObject.Find("PREGGO/plate");
			plate.GetComponent<SpriteRenderer>().enabled = (scenarios_reuse.currentregion == "jpn"? false : true);
			plate = GameObject.Find("PREGGO/plate breasts");
			plate.GetComponent<SpriteRenderer>().enabled = (scenarios_reuse.currentregion == "jpn"? true : false);
			anims.gotoAndPlay(this.girl_mouth, "basic");
			// Sets the starting gaze of the preggo, busty and bro characters in turn, then hides
			// bro until 13_timeout.
			eyesfollowmouse.npc_botheyes("preggo,busty_10_1,busty_10_1");
			plate = GameObject.Find("BUSTY/plate");
			plate.GetComponent<SpriteRenderer>().enabled = (scenarios_reuse.currentregion == "jpn"? false : true);
			plate = GameObject.Find("BUSTY/plate breasts");
			plate.GetComponent<SpriteRenderer>().enabled = (scenarios_reuse.currentregion == "jpn"? true : false);
			anims.gotoAndPlay(this.busty_mouth, "mad");
			eyesfollowmouse.npc_botheyes("busty,breasts_10_1,breasts_10_1");
			anims.gotoAndPlay(this.bro_mouth, "happy");
			eyesfollowmouse.npc_botheyes("bro,mc_15_1,mc_15_1");
			this.bro.SetActive(false);
			if (scenarios_reuse.currentregion == "aus")
			{
				this.StartCoroutine(scenarios_reuse.textbox("Give her a shoulder, mate.", 0, this.textcolor, string.Empty));
			}
			else
			{
				this.StartCoroutine(scenarios_reuse.textbox("Console your coworker.", 0, this.textcolor, string.Empty));
			}
			scenarios_reuse.levelphase = "12";
			break;
		case "12":
			anims.gotoAndPlay(this.busty_mouth, "mad talk");
			scenarios_reuse.cleargoals();
			// Slot 0 alternates through overkillA and overkillB. Slot 1 fails after a 4000 stare.
			// Slot 2 fails after four glances between breasts and buds. Slot 3 refills slot 2.
			// Slot 4 fails when the player looks away from busty.
			scenarios_reuse.addgoal(0, goalhash("type", "stare", "gaze", "breasts", "time", 2000, "otime", 2000, "prog", 0, "goal", "overkillA", "phaseless", 1));
			scenarios_reuse.addgoal(1, goalhash("type", "stare", "gaze", "breasts", "time", 4000, "otime", 4000, "prog", 0, "goal", "overkillC", "phaseless", 1));
			scenarios_reuse.addgoal(2, goalhash("type", "glancebetween", "gaze", "breasts,buds", "count", 4, "prog", 0, "goal", "comparisons", "phaseless", 1));
			scenarios_reuse.addgoal(3, goalhash("type", "glancebetween", "gaze", "preggo,busty", "count", 2, "prog", 0, "goal", "refillcomparisons", "phaseless", 1));
			scenarios_reuse.addgoal(4, goalhash("type", "antilook", "gaze", "busty", "time", 4000, "prog", 0, "goal", "fail", "megatime", 0));
			scenarios_reuse.levelphase = "13";
			// Starts a 5000 timer. The 13_timeout branch below is what follows it in phase 13.
			scenarios_reuse.timeforce(5000, 0);
			break;
		case "refillcomparisons":
			// Resets both glance counts to the values they were added with, so glancing between
			// preggo and busty again and again keeps the comparisons failure from triggering.
			scenarios_reuse.changegoal(2, "count", null, 4);
			scenarios_reuse.changegoal(3, "count", null, 2);
			break;
		case "comparisons":
			anims.gotoAndPlay(this.girl_mouth, "mad");
			eyesfollowmouse.npc_botheyes("preggo,breasts_10_120,breasts_10_120");
			anims.gotoAndPlay(this.busty_mouth, "happy");
			eyesfollowmouse.npc_botheyes("busty,buds_10_120,buds_10_120");
			scenarios_reuse.clearphase();
			if (scenarios_reuse.currentregion == "aus")
			{
				this.StartCoroutine(scenarios_reuse.textbox("Quit measuring knockers, ya perv.", 1, Color.white, string.Empty));
			}
			else
			{
				this.StartCoroutine(scenarios_reuse.textbox("Refrain from comparing breast sizes at the funeral service.", 1, Color.white, string.Empty));
			}
			break;
		case "overkillA":
			// Trades slot 0 for a 1-time antistare goal leading to overkillB, while preggo turns
			// to mc and looks mad.
			scenarios_reuse.addgoal(0, goalhash("type", "antistare", "gaze", "breasts", "time", 1, "otime", 1, "prog", 0, "goal", "overkillB", "phaseless", 1));
			eyesfollowmouse.npc_botheyes("preggo,mc_6_120,mc_6_120");
			anims.gotoAndPlay(this.girl_mouth, "mad");
			break;
		case "overkillB":
			// Restores the 2000 stare goal and preggo's calmer look, so slot 0 keeps cycling
			// between overkillA and overkillB.
			scenarios_reuse.addgoal(0, goalhash("type", "stare", "gaze", "breasts", "time", 2000, "otime", 2000, "prog", 0, "goal", "overkillA", "phaseless", 1));
			eyesfollowmouse.npc_botheyes("preggo,busty_10_120,busty_10_120");
			anims.gotoAndPlay(this.girl_mouth, "basic");
			break;
		case "overkillC":
			anims.gotoAndPlay(this.busty_mouth, "mad");
			eyesfollowmouse.npc_botheyes("busty,li_10_300,li_10_300");
			scenarios_reuse.clearphase();
			if (scenarios_reuse.currentregion == "aus")
			{
				this.StartCoroutine(scenarios_reuse.textbox("You really gonna ogle the tits on your crying workmate in front of your preggers missus while at a funeral service?", 1, Color.white, string.Empty));
			}
			else
			{
				this.StartCoroutine(scenarios_reuse.textbox("It\'s impolite to ogle the breasts of your grieving coworker while in full view of the woman pregnant with your child while at a funeral service.", 1, Color.white, string.Empty));
			}
			// Only this failure also passes "respect" to cheevo.
			scenarios_reuse.cheevo("respect");
			break;
		case "13_retalk":
			anims.gotoAndPlay(this.busty_mouth, "mad talk");
			eyesfollowmouse.npc_botheyes("busty,breasts_10_300,breasts_10_300");
			// Slot 5 is emptied so retalk fires once per warning.
			scenarios_reuse.addgoal(5, new Hash());
			break;
		case "13_fail":
			// The first look-away only warns. It sets megatime to 1, shortens slot 4's time to
			// 1300 and adds a slot 5 goal that restarts the talk. A second 13_fail finds megatime
			// 1 and ends the attempt.
			if (scenarios_reuse.getgoalint(4, "megatime") == 0)
			{
				scenarios_reuse.changegoal(4, "megatime", null, 1);
				scenarios_reuse.changegoal(4, "time", null, 1300);
				scenarios_reuse.addgoal(5, goalhash("type", "stare", "gaze", "busty", "time", 1, "otime", 1, "prog", 0, "goal", "retalk"));
				anims.gotoAndPlay(this.busty_mouth, "mad");
				eyesfollowmouse.npc_botheyes("busty,mc_10_300,mc_10_300");
			}
			else
			{
				anims.gotoAndPlay(this.busty_mouth, "mad");
				eyesfollowmouse.npc_botheyes("busty,mc_10_300,mc_10_300");
				eyesfollowmouse.npc_botheyes("preggo,mc_6_120,mc_6_120");
				anims.gotoAndPlay(this.girl_mouth, "mad");
				scenarios_reuse.clearphase();
				if (scenarios_reuse.currentregion == "aus")
				{
					// Only these failure messages pass a fourth argument; every other textbox call
					// here passes string.Empty.
					this.StartCoroutine(scenarios_reuse.textbox("Don\'t ignore your workmate while she\'s havin\' a cry.", 1, Color.white, "She just wants to know you\'re listening."));
				}
				else
				{
					this.StartCoroutine(scenarios_reuse.textbox("Please don\'t ignore your grieving coworker.", 1, Color.white, "She just wants to know you\'re listening."));
				}
			}
			break;
		case "13_timeout":
			this.bro.SetActive(true);
			anims.gotoAndPlay(this.bro_mouth, "happy talk");
			eyesfollowmouse.npc_botheyes("bro,mc_15_1,mc_15_1");
			anims.gotoAndPlay(this.girl_mouth, "basic");
			eyesfollowmouse.npc_botheyes("preggo,bro_10_1,bro_10_1");
			anims.gotoAndPlay(this.busty_mouth, "mad");
			eyesfollowmouse.npc_botheyes("busty,bro_10_1,bro_10_1");
			scenarios_reuse.cleargoals();
			// A goal named "goal" in phase 14 comes back as "14_goal".
			scenarios_reuse.addgoal(0, goalhash("type", "stare", "gaze", "bro", "time", 800, "otime", 800, "prog", 0, "goal", "goal"));
			scenarios_reuse.levelphase = "14";
			break;
		case "14_goal":
			anims.gotoAndPlay(this.bro_mouth, "happy");
			eyesfollowmouse.npc_botheyes("bro,belly_15_120,belly_15_120");
			eyesfollowmouse.npc_botheyes("preggo,belly_10_1000,belly_10_1000");
			scenarios_reuse.cleargoals();
			scenarios_reuse.levelphase = "15";
			// Unlike the first timer, these calls pass 1 as the second argument. The "_timeout"
			// label takes whatever levelphase is set when the timer ends.
			scenarios_reuse.timeforce(900, 1);
			break;
		case "15_timeout":
			eyesfollowmouse.npc_botheyes("busty,belly_10_200,belly_10_200");
			anims.gotoAndPlay(this.bro_mouth, "happy talk");
			scenarios_reuse.levelphase = "16";
			scenarios_reuse.cleargoals();
			// Two glances between belly and bro are needed to reach 16_goal.
			scenarios_reuse.addgoal(0, goalhash("type", "glancebetween", "gaze", "belly,bro", "count", 2, "prog", 0, "goal", "goal"));
			break;
		case "16_goal":
			eyesfollowmouse.npc_botheyes("bro,li_17_2000,li_17_2000");
			anims.gotoAndPlay(this.bro_mouth, "happy talk");
			eyesfollowmouse.npc_botheyes("preggo,bro_10_150,bro_10_150");
			scenarios_reuse.cleargoals();
			// levelphase stays "16" here, so this timer is handled by the 16_timeout branch.
			scenarios_reuse.timeforce(2500, 1);
			break;
		// Phases 16 to 18 run as a timed exchange: each timeout changes mouths and gazes, starts
		// the next timer and moves levelphase on by one.
		case "16_timeout":
			anims.gotoAndPlay(this.bro_mouth, "happy");
			anims.gotoAndPlay(this.girl_mouth, "basic talk");
			eyesfollowmouse.npc_botheyes("busty,li_10_120,li_10_120");
			scenarios_reuse.timeforce(1400, 1);
			scenarios_reuse.levelphase = "17";
			break;
		case "17_timeout":
			anims.gotoAndPlay(this.bro_mouth, "happy talk");
			anims.gotoAndPlay(this.girl_mouth, "basic");
			eyesfollowmouse.npc_botheyes("busty,bro_10_120,bro_10_120");
			scenarios_reuse.timeforce(900, 1);
			scenarios_reuse.levelphase = "18";
			break;
		case "18_timeout":
			anims.gotoAndPlay(this.bro_mouth, "happy");
			scenarios_reuse.cleargoals();
			// Phase 18 waits for a 900 look at bro, with a talking mouth state while looking and a
			// silent one otherwise.
			scenarios_reuse.addgoal(0, goalhash("type", "look", "gaze", "bro", "time", 900, "prog", 0, "goal", "goal", "action", "basic talk", "inaction", "basic"));
			break;
		case "18_goal":
			anims.gotoAndPlay(this.guy_mouth, "basic");
			this.bro.SetActive(false);
			eyesfollowmouse.npc_botheyes("preggo,busty_10_400,busty_10_400");
			scenarios_reuse.cleargoals();
			// Slots 0 to 3 bring back phase 12's traps with the same values. Slot 4 now waits for
			// a 900 look at busty, and no failure or timer is set.
			scenarios_reuse.addgoal(0, goalhash("type", "stare", "gaze", "breasts", "time", 2000, "otime", 2000, "prog", 0, "goal", "overkillA", "phaseless", 1));
			scenarios_reuse.addgoal(1, goalhash("type", "stare", "gaze", "breasts", "time", 4000, "otime", 4000, "prog", 0, "goal", "overkillC", "phaseless", 1));
			scenarios_reuse.addgoal(2, goalhash("type", "glancebetween", "gaze", "breasts,buds", "count", 4, "prog", 0, "goal", "comparisons", "phaseless", 1));
			scenarios_reuse.addgoal(3, goalhash("type", "glancebetween", "gaze", "preggo,busty", "count", 2, "prog", 0, "goal", "refillcomparisons", "phaseless", 1));
			scenarios_reuse.addgoal(4, goalhash("type", "look", "gaze", "busty", "time", 900, "prog", 0, "goal", "goal"));
			scenarios_reuse.levelphase = "19";
			break;
		case "19_goal":
			// Emptying slot 4 while busty talks for 1000 stops a second 19_goal; 19_timeout
			// refills the slot.
			scenarios_reuse.addgoal(4, new Hash());
			anims.gotoAndPlay(this.busty_mouth, "mad talk");
			scenarios_reuse.timeforce(1000, 1);
			break;
		case "19_timeout":
			anims.gotoAndPlay(this.busty_mouth, "mad");
			scenarios_reuse.addgoal(4, goalhash("type", "stare", "gaze", "belly", "time", 900, "otime", 900, "prog", 0, "goal", "goal", "action", "basic talk", "inaction", "basic"));
			scenarios_reuse.levelphase = "20";
			break;
		case "20_goal":
			anims.gotoAndPlay(this.girl_mouth, "happy");
			eyesfollowmouse.npc_botheyes("preggo,mc_6_200,mc_6_200");
			anims.gotoAndPlay(this.busty_mouth, "happy talk");
			eyesfollowmouse.npc_botheyes("busty,belly_10_500,belly_10_500");
			// Slot 4 is reused for each step, and levelphase gives the same goal name a different
			// branch: 19_goal, then 20_goal, then 21_goal.
			scenarios_reuse.addgoal(4, goalhash("type", "stare", "gaze", "busty", "time", 1100, "otime", 1100, "prog", 0, "goal", "goal", "action", "basic talk", "inaction", "basic"));
			scenarios_reuse.levelphase = "21";
			break;
		case "21_goal":
			anims.gotoAndPlay(this.guy_mouth, "happy");
			anims.gotoAndPlay(this.busty_mouth, "happy");
			eyesfollowmouse.npc_botheyes("busty,mc_10_200,mc_10_200");
			scenarios_reuse.cleargoals();
			// levelphase stays "21", so this timer ends at 21_timeout.
			scenarios_reuse.timeforce(1000, 1);
			break;
		case "21_timeout":
			scenarios_reuse.clearphase();
			if (scenarios_reuse.currentregion == "aus")
			{
				this.StartCoroutine(scenarios_reuse.textbox("Well done, mate.\nYou didn\'t make a funeral worse.", 2, this.textcolor, string.Empty));
			}
			else
			{
				this.StartCoroutine(scenarios_reuse.textbox("Congratulations.\nYou didn\'t make a funeral worse.", 2, this.textcolor, string.Empty));
			}
			anims.retainer().mainmenumouth = "happy";
			// Passes 10 to saveprogress after the success message and the main-menu mouth change.
			scenarios_reuse.saveprogress(10);
			break;
		}
	}
}
