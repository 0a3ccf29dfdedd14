/*
 * Runs the park date scenario as a chain of named phases. Update picks up a phase string left in
 * scenarios_reuse.levelphaser and hands it to level, which sets character visibility, eye targets,
 * mouth animations, sound and text boxes for that phase. Most phases also set reuse.levelphase to
 * the next step and register gaze goals through addgoal. The later case labels pair those phase
 * numbers with goal names or "timeout". The 7_strong, 7_avoidant, 7_timeout and 7_weirdo outcomes
 * go through bashscene, which swaps in the fight sprites and keeps a persistent bash count.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class scenarios_park : MonoBehaviour {
	public AudioClip bgaud;
	/// <summary>
	/// Colour for the intro, bro-arrival and success text boxes; the other outcome boxes use
	/// Color.white instead.
	/// </summary>
	public Color textcolor;
	public GameObject guy_mouth;
	public GameObject girl_mouth;
	public GameObject bro_mouth;
	/// <summary>
	/// Guy and Bro are the normal figures, and guybash and brobash their fight versions; bashscene
	/// hides the first pair and shows the second.
	/// </summary>
	public GameObject Guy;
	public GameObject Bro;
	public GameObject guybash;
	public GameObject brobash;
	public AudioClip smash;

	/// <summary>
	/// Polls every frame. Clearing levelphaser after the call makes each request run level exactly
	/// once, instead of replaying the same phase on every following frame.
	/// </summary>
	public void Update() {
		scenarios_reuse reuse = GetComponent<scenarios_reuse>();
		if (reuse.levelphaser != null) {
			level(reuse.levelphaser);
			reuse.levelphaser = null;
		}
	}

	/// <summary>
	/// Applies one scenario phase. Unknown phase strings match no case and do nothing.
	/// GameObject.Find returns null for paths it cannot resolve, and the chained GetComponent calls
	/// would then throw.
	/// </summary>
	public void level(string phase) {
		scenarios_reuse reuse = GetComponent<scenarios_reuse>();
		sndcontrol snd = GetComponent<sndcontrol>();
		anims anims = GetComponent<anims>();
		eyesfollowmouse follow = GetComponent<eyesfollowmouse>();
		
		GameObject thing = null;

		switch(phase) {
			case "0":
				// Starts the main-menu mouth as "mad"; only the 7_smart outcome sets it back to
				// "happy".
				anims.retainer().mainmenumouth = "mad";
				snd.play(bgaud, 100, 0);
				
				Bro.SetActive(false);
				Guy.SetActive(true);
				brobash.SetActive(false);
				guybash.SetActive(false);
				
				// Exactly one of the two girl plate sprites is enabled: the "breasts" variant only
				// in the "jpn" region, the plain one everywhere else.
				thing = GameObject.Find("GIRL/plate");
				thing.GetComponent<SpriteRenderer>().enabled = reuse.currentregion != "jpn";
				thing = GameObject.Find("GIRL/plate breasts");
				thing.GetComponent<SpriteRenderer>().enabled = reuse.currentregion == "jpn";
				
				follow.npc_botheyes("girl,antimc_10_1,antimc_10_1");
				anims.gotoAndPlay(girl_mouth, "happy");
				anims.gotoAndPlay(guy_mouth, "happy");
				anims.gotoAndPlay(bro_mouth, "basic");
				// Advances levelphase so the next phase string can be handled; the same step
				// appears in every non-terminal case.
				reuse.levelphase = "1";
				if (reuse.currentregion == "aus") {
					StartCoroutine(reuse.textbox("No worries on the second date.", 0, textcolor, String.Empty));
				}
				else {
					StartCoroutine(reuse.textbox("Enjoy the more comfortable second date.", 0, textcolor, String.Empty));
				}
				break;
				
			case "1": //initial boredom
				follow.npc_botheyes("girl,sky_10_120,sky_10_120");
				anims.gotoAndPlay(girl_mouth, "happy talk");
				reuse.timeforce(4000,0);
				reuse.cleargoals();
				// Goal names become case labels. A goal without "phaseless" is prefixed with the
				// current phase number, so this "fail" goal, set while levelphase is "2", pairs
				// with case "2_fail". Goals marked phaseless, like the one below, match bare
				// labels such as "breasts".
				reuse.addgoal(0, new Hash { {"type", "look"}, {"gaze", "boredom"}, {"time", 2000}, {"prog", 0}, {"goal", "fail"}, {"action", "basic"}, {"inaction", "happy"} });
				reuse.addgoal(1, new Hash { {"type", "stare"}, {"gaze", "breasts"}, {"time", 2000}, {"otime", 2000}, {"prog", 0}, {"goal", "breasts"}, {"phaseless", 1} });
				reuse.levelphase = "2";
				break;
				
			case "2_fail":
				// Outcome cases that call clearphase set no new levelphase, so the scenario stops
				// advancing there.
				reuse.clearphase();
				if (reuse.currentregion == "aus") {
					StartCoroutine(reuse.textbox("Why so sooky? You're on a date, mate.", 1, Color.white, String.Empty));
				}
				else {
					StartCoroutine(reuse.textbox("Try to not be so bored with your date.", 1, Color.white, String.Empty));
				}
				break;
				
			case "breasts":
				reuse.clearphase();
				if (reuse.currentregion == "aus") {
					StartCoroutine(reuse.textbox("Show us yer tits!", 1, Color.white, String.Empty));
				}
				else {
					StartCoroutine(reuse.textbox("There are other things to look at.", 1, Color.white, String.Empty));
				}
				break;
				
			case "2_timeout":
				follow.npc_botheyes("girl,mc_10_120,mc_10_120");
				anims.gotoAndPlay(girl_mouth, "happy");
				anims.gotoAndPlay(guy_mouth, "happy talk");
				reuse.timeforce(3000,0);
				reuse.cleargoals();
				reuse.levelphase = "3";
				break;

			// Bro is activated before the lookups, because GameObject.Find skips inactive objects.
			// The three mullet sprites show only in the "aus" region.
			case "3_timeout":
				Bro.SetActive(true);
				thing = GameObject.Find("BRO/mullet shadow");
				thing.GetComponent<SpriteRenderer>().enabled = reuse.currentregion == "aus";
				thing = GameObject.Find("BRO/mullet back");
				thing.GetComponent<SpriteRenderer>().enabled = reuse.currentregion == "aus";
				thing = GameObject.Find("BRO/mullet plate");
				thing.GetComponent<SpriteRenderer>().enabled = reuse.currentregion == "aus";
				
				follow.npc_botheyes("bro,girl_13_1,girl_13_1");
				anims.gotoAndPlay(bro_mouth, "happy talk");
				follow.npc_botheyes("girl,bro_10_120,bro_10_120");
				anims.gotoAndPlay(girl_mouth, "happy");
				anims.gotoAndPlay(guy_mouth, "basic");
				if (reuse.currentregion == "aus") {
					StartCoroutine(reuse.textbox("This cunt again?", 0, textcolor, String.Empty));
				}
				else {
					StartCoroutine(reuse.textbox("Your date is being interrupted!", 0, textcolor, String.Empty));
				}
				reuse.levelphase = "4";
				break;
				
			case "4": //bro arrives
				reuse.timeforce(4000,0);
				reuse.cleargoals();
				reuse.addgoal(0, new Hash { {"type", "stare"}, {"gaze", "bropenis"}, {"time", 2000}, {"otime", 2000}, {"prog", 0}, {"goal", "bropenis"}, {"phaseless", 1} });
				// This "weak" goal is phaseless and so reaches case "weak". The "weak" goal added
				// in phase 6 lacks that flag and reaches "7_weak" instead.
				reuse.addgoal(1, new Hash { {"type", "antilook"}, {"gaze", "bro"}, {"time", 3000}, {"prog", 0}, {"goal", "weak"}, {"phaseless", 1}, {"reaction", "girl,bropenis_10_120,bropenis_10_120"}, {"unreaction", "girl,bro_10_120,bro_10_120"} });
				reuse.levelphase = "5";
				break;
				
			case "weak":
				reuse.clearphase();
				if (reuse.currentregion == "aus") {
					StartCoroutine(reuse.textbox("Don't be a wuss.", 1, Color.white, "Make sure you have his attention."));
				}
				else {
					StartCoroutine(reuse.textbox("Don't behave weakly in this situation.", 1, Color.white, "Make sure you have his attention."));
				}
				break;
				
			case "bropenis":
				reuse.clearphase();
				if (reuse.currentregion == "aus") {
					StartCoroutine(reuse.textbox("His doodle is in his trackie dacks this time.", 1, Color.white, String.Empty));
				}
				else {
					StartCoroutine(reuse.textbox("Yes, this is your urinal neighbor.", 1, Color.white, String.Empty));
				}
				break;

			// No cleargoals call here, so the two phase-4 goals stay registered until "6_timeout"
			// clears them.
			case "5_timeout": // regardless of staring or not
				follow.npc_botheyes("bro,mc_13_120,mc_13_120");
				anims.gotoAndPlay(bro_mouth, "mad talk");
				follow.npc_botheyes("girl,bro_10_120,bro_10_120");
				anims.gotoAndPlay(girl_mouth, "basic");
				reuse.timeforce(1000,0);
				reuse.levelphase = "6";
				break;

			case "6_timeout": // regardless of going for bro or not
				follow.npc_botheyes("bro,mc_13_120,mc_13_120");
				anims.gotoAndPlay(bro_mouth, "mad");
				anims.gotoAndPlay(girl_mouth, "basic");
				anims.gotoAndPlay(guy_mouth, "mad");
				// Final confrontation. The timer and five competing goals each lead to a different
				// "7_" outcome: bro maps to strong, down to weak, left to smart, up to avoidant
				// and vision to weirdo.
				reuse.timeforce(10000,0);
				reuse.cleargoals();
				reuse.addgoal(0, new Hash { {"type", "stare"}, {"gaze", "bro"}, {"time", 2000}, {"otime", 2000}, {"prog", 0}, {"goal", "strong"}, {"action", "mad talk"} });
				reuse.addgoal(1, new Hash { {"type", "stare"}, {"gaze", "down"}, {"time", 2000}, {"otime", 2000}, {"prog", 0}, {"goal", "weak"}, {"action", "basic talk"}, {"reaction", "girl,bro_10_120,bro_10_120"}, {"unreaction", "girl,mc_10_120,mc_10_120"} });
				reuse.addgoal(2, new Hash { {"type", "stare"}, {"gaze", "left"}, {"time", 2000}, {"otime", 2000}, {"prog", 0}, {"goal", "smart"}, {"action", "happy talk"}, {"inaction", "basic"} });
				reuse.addgoal(3, new Hash { {"type", "stare"}, {"gaze", "up"}, {"time", 2000}, {"otime", 2000}, {"prog", 0}, {"goal", "avoidant"}, {"action", "basic"}, {"reaction", "girl,bro_10_120,bro_10_120"}, {"unreaction", "girl,mc_10_120,mc_10_120"} });
				// Only this goal carries "view" and uses a shorter time (1400) with a much longer
				// otime (14000) than the others.
				reuse.addgoal(4, new Hash { {"type", "stare"}, {"gaze", "vision"}, {"view", 1}, {"time", 1400}, {"otime", 14000}, {"prog", 0}, {"goal", "weirdo"}, {"reaction", "girl,bro_10_120,bro_10_120"}, {"unreaction", "girl,mc_10_120,mc_10_120"} });
				reuse.levelphase = "7";
				break;

			
			case "7_weirdo":
				bashscene();
				reuse.clearphase();
				if (reuse.currentregion == "aus") {
					StartCoroutine(reuse.textbox("Dropkicks for dropkicks.", 1, Color.white, String.Empty));
				}
				else {
					StartCoroutine(reuse.textbox("Now is really not the time to do that.", 1, Color.white, String.Empty));
				}
				break;
				
			// A timeout and an avoidant stare share one result: the fight scene plus the same hint
			// text.
			case "7_timeout":
			case "7_avoidant":
				bashscene();
				reuse.clearphase();
				if (reuse.currentregion == "aus") {
					StartCoroutine(reuse.textbox("Oi! Oi mate! You heard sunshine here got bashed up in the park by a big bogan durry muncher?", 1, Color.white, "Pay attention to facial changes of your character."));
				}
				else {
					StartCoroutine(reuse.textbox("Avoiding the situation doesn't help.", 1, Color.white, "Pay attention to facial changes of your character."));
				}
				break;

			// The weak outcome ends the date without a fight, so bashscene is not called; the
			// mouths and eyes show the girl mad and the bro pleased.
			case "7_weak":
				follow.npc_botheyes("girl,mc_10_120,mc_10_120");
				anims.gotoAndPlay(girl_mouth, "mad");
				follow.npc_botheyes("bro,mc_13_120,mc_13_120");
				anims.gotoAndPlay(bro_mouth, "happy");
				anims.gotoAndPlay(guy_mouth, "mad");
				reuse.clearphase();
				if (reuse.currentregion == "aus") {
					StartCoroutine(reuse.textbox("Mate, you a cuckold?", 1, Color.white, "Pay attention to facial changes of your character."));
				}
				else {
					StartCoroutine(reuse.textbox("The date is ruined by your timidness.", 1, Color.white, "Pay attention to facial changes of your character."));
				}
				break;
				
			case "7_strong":
				bashscene();
				reuse.clearphase();
				if (reuse.currentregion == "aus") {
					StartCoroutine(reuse.textbox("Of course you got wrecked in a barney with that cunt, he's fit as.", 1, Color.white, "Pay attention to facial changes of your character."));
				}
				else {
					StartCoroutine(reuse.textbox("You acted too strongly, the situation escalated.", 1, Color.white, "Pay attention to facial changes of your character."));
				}
				break;
				
			case "7_smart":
				// The only winning branch. It removes the bro, resets the main-menu mouth to happy
				// and records progress entries 5 and 6.
				Bro.SetActive(false);
				follow.npc_botheyes("girl,mc_10_120,mc_10_120");
				
				anims.gotoAndPlay(girl_mouth, "happy");
				anims.gotoAndPlay(guy_mouth, "happy");
				reuse.clearphase();
				if (reuse.currentregion == "aus") {
					StartCoroutine(reuse.textbox("You got him to fuck off with some bants, g'donya.", 2, textcolor, String.Empty));
				}
				else {
					StartCoroutine(reuse.textbox("Good work!\nYou defused the situation with humor.", 2, textcolor, String.Empty));
				}
				anims.retainer().mainmenumouth = "happy";
				reuse.saveprogress(5);
				reuse.saveprogress(6);
				break;
		}
	}
	
	
	/// <summary>
	/// Replaces the normal guy and bro with their fight versions. The bash objects are activated
	/// before GameObject.Find looks up their children, since Find skips inactive objects.
	/// </summary>
	public void bashscene() {
		scenarios_reuse reuse = GetComponent<scenarios_reuse>();
		sndcontrol snd = GetComponent<sndcontrol>();
		anims anims = GetComponent<anims>();
		eyesfollowmouse follow = GetComponent<eyesfollowmouse>();
		
		GameObject thing = null;
		
		Bro.SetActive(false);
		Guy.SetActive(false);
		brobash.SetActive(true);
		guybash.SetActive(true);
		
		// The same region rule as the normal bro: the mullet sprites show only for "aus".
		thing = GameObject.Find("BRO BASH/mullet shadow");
		thing.GetComponent<SpriteRenderer>().enabled = reuse.currentregion == "aus";
		thing = GameObject.Find("BRO BASH/mullet back");
		thing.GetComponent<SpriteRenderer>().enabled = reuse.currentregion == "aus";
		thing = GameObject.Find("BRO BASH/mullet plate");
		thing.GetComponent<SpriteRenderer>().enabled = reuse.currentregion == "aus";
		
		follow.npc_botheyes("bro bash,mcpenis_8_1,mcpenis_8_1");
		thing = GameObject.Find("BRO BASH/mouth");
		anims.gotoAndPlay(thing, "mad");
		thing = GameObject.Find("GUY BASH/mouth");
		anims.gotoAndPlay(thing, "mad");
		
		snd.play(smash, 100, 0);
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so the first bash stores 1. Save writes
		// the count to disk at once, which keeps it even if the game closes right after.
		int thingy = PlayerPrefs.GetInt("bashed");
		thingy++;
		PlayerPrefs.SetInt("bashed", thingy);
		PlayerPrefs.Save();
		// Fires on every bash once the total passes five. For example, a stored 5 becomes 6 and
		// cheevo("park") is called; each later bash calls it again.
		if (thingy > 5) {
			reuse.cheevo("park");
		}
	}
}
