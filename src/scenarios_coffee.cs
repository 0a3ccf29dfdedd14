/*
 * A coffee-date scenario that runs as a chain of named phases. Each frame, Update reads a phase
 * name from the scenarios_reuse component on the same object, passes it to level and then clears
 * it. Each case in level sets the girl's eyes and both mouths, registers or replaces gaze goals,
 * and either stores the next levelphase or ends the scene with clearphase and a textbox. Case
 * labels match the phase values stored here joined to a suffix: the goal name or "_timeout" (phase
 * "3" plus goal "creep" gives "3_creep"). Goals flagged "phaseless" name cases with no prefix.
 */
using UnityEngine;
using System.Collections;

[System.Serializable()]
public class scenarios_coffee : MonoBehaviour {

/// <summary>
/// Background clip, handed to sndcontrol.play only when phase "0" starts.
/// </summary>
public AudioClip bgaud;
/// <summary>
/// Colour for the opening and success text; failure messages use Color.white instead.
/// </summary>
public Color textcolor;
/// <summary>
/// Mouth objects driven by anims.gotoAndPlay in nearly every phase.
/// </summary>
public GameObject guy_mouth,girl_mouth;



void Update () {
	var script1 = GetComponent<scenarios_reuse>();
	// Nulling levelphaser after dispatch makes each request run level once; without it the same
	// phase would replay every frame.
	if (script1.levelphaser != null) {
		level (script1.levelphaser);
		script1.levelphaser = null;
	}
}

/// <summary>
/// Swaps the girl's normal eye sprites for the smiling ones when laff is true, and back when false.
/// Results of GameObject.Find are not checked, so all four paths must exist and carry a
/// SpriteRenderer.
/// </summary>
public void laugheyes( bool laff) {
	GameObject girleyes = null;
	girleyes = GameObject.Find("GIRL/eyeR/eye");
	(girleyes.GetComponent<SpriteRenderer> ()).enabled = ((laff) ? false : true);
	girleyes = GameObject.Find("GIRL/eyeL/eye");
	(girleyes.GetComponent<SpriteRenderer> ()).enabled = ((laff) ? false : true);
	girleyes = GameObject.Find("GIRL/smile eyeR");
	(girleyes.GetComponent<SpriteRenderer> ()).enabled = ((laff) ? true : false);
	girleyes = GameObject.Find("GIRL/smile eyeL");
	(girleyes.GetComponent<SpriteRenderer> ()).enabled = ((laff) ? true : false);
}

public void level(string phase) {
var script1 = GetComponent<scenarios_reuse>();
var snd = GetComponent<sndcontrol>();
var anim = GetComponent<anims>();
var eyes = GetComponent<eyesfollowmouse>();
switch(phase) {
case "0" : 
	// Set to "mad" here and changed to "happy" only on the success ending in "6_timeout", so any
	// other ending leaves it "mad".
	anim.retainer().mainmenumouth = "mad";
	snd.play(bgaud,100,0);
	laugheyes(false);
	eyes.npc_botheyes("girl,mc_10_1,mc_10_1");
	anim.gotoAndPlay(girl_mouth, "happy");
	anim.gotoAndPlay(guy_mouth, "happy");
	script1.levelphase = "1";
	// Every message below has an alternate wording when currentregion is "aus"; the other textbox
	// arguments are the same in both branches.
	if (script1.currentregion == "aus") {
		StartCoroutine(script1.textbox("Go rope her in.",0, textcolor, string.Empty));
	}
	else {
		StartCoroutine(script1.textbox("Make good impressions on the first date.",0, textcolor, string.Empty));
	}
break;
case "1" :
	eyes.npc_botheyes("girl,think_10_120,think_10_120");
	anim.gotoAndPlay(girl_mouth, "happy talk");
	anim.gotoAndPlay(guy_mouth, "happy");
	script1.cleargoals();
	// Slots 0 to 4 are all flagged phaseless, and their "goal" values match the unprefixed cases
	// at the end of the switch, so any of them can fire from any later phase. Slot 1 counts
	// glances (8) rather than timing a stare.
	script1.addgoal(0, new Hashtable{{"type","look"},{"gaze","npc"},{"time",5000},{"prog",0},{"goal","lookathergoal"},{"phaseless",1}});
	script1.addgoal(1, new Hashtable{{"type","glance"},{"gaze","breasts"},{"count",8},{"prog",0},{"goal","breastglance"},{"phaseless",1}});
	script1.addgoal(2, new Hashtable{{"type","stare"},{"gaze","breasts"},{"time",3000},{"otime",3000},{"prog",0},{"goal","breaststare"},{"phaseless",1}});
	script1.addgoal(3, new Hashtable{{"type","stare"},{"gaze","vision"},{"view",1},{"time",3000},{"otime",3000},{"prog",0},{"goal","weirdo"},{"phaseless",1}});
	script1.addgoal(4, new Hashtable{{"type","stare"},{"gaze","mccoffee"},{"time",3000},{"otime",3000},{"prog",0},{"goal","coffee"},{"phaseless",1}});
	// Starts the timed run of eye changes: "2_timeout" through "2.5_timeout" each store the next
	// sub-phase. If nothing else fires first, "2.5_timeout" ends the scene as a failure.
	script1.timeforce(1000,1);
	script1.levelphase = "2";
break;
case "2_timeout" :
	eyes.npc_botheyes("girl,mc_10_120,mc_10_120");
	script1.timeforce(2000,1);
	script1.levelphase = "2.2";
break;
case "2.2_timeout" :
	eyes.npc_botheyes("girl,think_10_120,think_10_120");
	script1.timeforce(1000,1);
	script1.levelphase = "2.3";
break;
case "2.3_timeout" :
	eyes.npc_botheyes("girl,mc_10_120,mc_10_120");
	script1.timeforce(1000,0);
	script1.levelphase = "2.4";
break;
case "2.4_timeout" :
	eyes.npc_botheyes("girl,antimc_10_500,antimc_10_500");
	script1.timeforce(1000,1);
	script1.levelphase = "2.5";
break;
case "2.5_timeout" :
	eyes.npc_botheyes("girl,antimc_10_120,antimc_10_120");
	anim.gotoAndPlay(girl_mouth, "basic");
	anim.gotoAndPlay(guy_mouth, "basic");
	script1.clearphase();
	if (script1.currentregion == "aus") {
		StartCoroutine(script1.textbox("Women like to know you're listening.",1, Color.white, "Look at her when she's talking!"));
	}
	else {
		StartCoroutine(script1.textbox("Remember to look at people when they talk.",1, Color.white, "Look at her when she's talking!"));
	}
break;
case "lookathergoal" :
	eyes.npc_botheyes("girl,mc_10_120,mc_10_120");
	anim.gotoAndPlay(girl_mouth, "happy");
	anim.gotoAndPlay(guy_mouth, "happy talk");
	// Slots 0 and 5 now use goals without the phaseless flag, so their names arrive prefixed as
	// "3_creep" and "3_space" while levelphase is "3".
	script1.addgoal(0, new Hashtable{{"type","stare"},{"gaze","npc"},{"time",2000},{"otime",2000},{"prog",0},{"goal","creep"}});
	script1.addgoal(5, new Hashtable{{"type","stare"},{"gaze","else"},{"time",2000},{"otime",2000},{"prog",0},{"goal","space"}});
	script1.timeforce(6000,1);
	script1.levelphase = "3";
break;
// Restores the same slot 0 and 5 goals as "lookathergoal" but without calling timeforce or
// changing the guy's mouth. Both the creep and the space branches fall back here.
case "reverter" :
	eyes.npc_botheyes("girl,mc_10_120,mc_10_120");
	anim.gotoAndPlay(girl_mouth, "happy");
	script1.addgoal(0, new Hashtable{{"type","stare"},{"gaze","npc"},{"time",2000},{"otime",2000},{"prog",0},{"goal","creep"}});
	script1.addgoal(5, new Hashtable{{"type","stare"},{"gaze","else"},{"time",2000},{"otime",2000},{"prog",0},{"goal","space"}});
	script1.levelphase = "3";
break;
case "3_creep" :
	eyes.npc_botheyes("girl,antimc_10_800,antimc_10_800");
	// Second step of the creep branch: slot 0 becomes a shorter 1000 ms stare leading to "creep2".
	// Slot 5 becomes a 50 ms look naming "reverter", which puts back the original goals.
	script1.addgoal(0, new Hashtable{{"type","stare"},{"gaze","npc"},{"time",1000},{"otime",1000},{"prog",0},{"goal","creep2"}});
	script1.addgoal(5, new Hashtable{{"type","look"},{"gaze","else"},{"time",50},{"prog",0},{"goal","reverter"},{"phaseless",1}});
	script1.levelphase = "3";
break;
case "3_creep2" :
	script1.clearphase();
	if (script1.currentregion == "aus") {
		StartCoroutine(script1.textbox("Go easy there, tiger.",1, Color.white, "Copy what she did when she was talking."));
	}
	else {
		StartCoroutine(script1.textbox("You were too intense.",1, Color.white, "Copy what she did when she was talking."));
	}
break;
case "3_space" :
	anim.gotoAndPlay(girl_mouth, "basic");
	// Mirror of "3_creep": a 50 ms look at the girl reverts, and a further 1000 ms stare away
	// leads to "space2".
	script1.addgoal(0, new Hashtable{{"type","look"},{"gaze","npc"},{"time",50},{"prog",0},{"goal","reverter"},{"phaseless",1}});
	script1.addgoal(5, new Hashtable{{"type","stare"},{"gaze","else"},{"time",1000},{"otime",1000},{"prog",0},{"goal","space2"}});
	script1.levelphase = "3";
break;
case "3_space2" :
	eyes.npc_botheyes("girl,antimc_10_120,antimc_10_120");
	anim.gotoAndPlay(girl_mouth, "basic");
	script1.clearphase();
	if (script1.currentregion == "aus") {
		StartCoroutine(script1.textbox("Anyone home? You're lookin' a right space case.",1, Color.white, "Copy what she did when she was talking."));
	}
	else {
		StartCoroutine(script1.textbox("Don't stare into space while talking, it's uncomfortable for those with you.",1, Color.white, "Copy what she did when she was talking."));
	}
break;
case "3_timeout" :
	eyes.npc_botheyes("girl,coffee_10_120,coffee_10_120");
	anim.gotoAndPlay(girl_mouth, "happy");
	anim.gotoAndPlay(guy_mouth, "happy");
	// Empty tables replace slots 0, 3, 4 and 5. Slots 1 and 2 (the glance and stare checks from
	// phase "1") are not touched and stay registered.
	script1.addgoal(0, new Hashtable());
	script1.addgoal(3, new Hashtable());
	script1.addgoal(4, new Hashtable());
	script1.addgoal(5, new Hashtable());
	script1.timeforce(2000,0);
	script1.levelphase = "4";
break;
case "4_timeout" :
	eyes.npc_botheyes("girl,coffee_10_120,coffee_10_120");
	anim.gotoAndPlay(girl_mouth, "basic");
	anim.gotoAndPlay(guy_mouth, "basic");
	// Its "goal" value "goal" combines with levelphase "5" into the "5_goal" case. This is the
	// only goal carrying reaction and unreaction eye strings.
	script1.addgoal(3, new Hashtable{{"type","look"},{"gaze","vision"},{"view",1},{"time",3000},{"otime",3000},{"prog",0},{"goal","goal"},{"reaction","girl,mc_10_1000,mc_10_1000"},{"unreaction","girl,coffee_10_300,coffee_10_300"}});
	// If slot 3 does not fire within this window, "5_timeout" ends the scene as a failure.
	script1.timeforce(7000,0);
	script1.levelphase = "5";
break;
case "5_timeout" :
	script1.clearphase();
	if (script1.currentregion == "aus") {
		StartCoroutine(script1.textbox("Aw mate, that's some cold bleak atmosphere.",1, Color.white, "Look deep inside yourself for the answers you seek."));
	}
	else {
		StartCoroutine(script1.textbox("There was tension you needed to break.",1, Color.white, "Look deep inside yourself for the answers you seek."));
	}
break;
case "5_goal" :
	laugheyes(true);
	anim.gotoAndPlay(girl_mouth, "laugh");
	anim.gotoAndPlay(guy_mouth, "happy talk");
	script1.addgoal(3, new Hashtable());
	script1.timeforce(2000,0);
	script1.levelphase = "6";
break;
case "6_timeout" :
	anim.gotoAndPlay(guy_mouth, "happy");
	// 8 matches the "count" given to slot 1 in phase "1". If getgoal(1)["count"] reads 5, staring
	// is 3 and the text says "3 times."; a result of 1 takes the singular "1 time." branch.
	var staring = 8 - script1.inter((int)(script1.getgoal(1)["count"]));
	if (script1.currentregion == "aus") {
		StartCoroutine(script1.textbox("I think she likes you, Romeo.\nYou stared into the abyss " + ((staring != 1) ? staring + " times." : "1 time."),2, textcolor, string.Empty));
	}
	else {
		StartCoroutine(script1.textbox("That was a good date.\nYou glanced at the cleavage " + ((staring != 1) ? staring + " times." : "1 time."),2, textcolor, string.Empty));
	}
	anim.retainer().mainmenumouth = "happy";
	// Progress is saved only on this path; every failure case ends with clearphase and no save.
	script1.saveprogress(4);
	script1.clearphase();
break;
case "weirdo" :
	eyes.npc_botheyes("girl,antimc_10_120,antimc_10_120");
	anim.gotoAndPlay(girl_mouth, "mad");
	script1.clearphase();
	if (script1.currentregion == "aus") {
		StartCoroutine(script1.textbox("That's an obvious hit wicket dismissal.",1, Color.white, string.Empty));
	}
	else {
		StartCoroutine(script1.textbox("Timing is an important aspect of humor.",1, Color.white, string.Empty));
	}
break;
case "breastglance" :
	eyes.npc_botheyes("girl,antimc_10_120,antimc_10_120");
	anim.gotoAndPlay(girl_mouth, "mad");
	script1.clearphase();
	if (script1.currentregion == "aus") {
		StartCoroutine(script1.textbox("You take that many cheeky glances, she's bound to catch you out.",1, Color.white, string.Empty));
	}
	else {
		StartCoroutine(script1.textbox("You looked at the cleavage too many times.",1, Color.white, string.Empty));
	}
break;
case "breaststare" :
	eyes.npc_botheyes("girl,antimc_10_120,antimc_10_120");
	anim.gotoAndPlay(girl_mouth, "mad");
	script1.clearphase();
	if (script1.currentregion == "aus") {
		StartCoroutine(script1.textbox("Mate, her eyes are up somewhere... Not too sure myself.",1, Color.white, string.Empty));
	}
	else {
		StartCoroutine(script1.textbox("It's impolite to stare at a person's breasts.",1, Color.white, string.Empty));
	}
break;
case "coffee" :
	eyes.npc_botheyes("girl,coffee_10_120,coffee_10_120");
	anim.gotoAndPlay(girl_mouth, "mad");
	script1.clearphase();
	if (script1.currentregion == "aus") {
		StartCoroutine(script1.textbox("Seems like you fancy a cuppa more than you fancy her.",1, Color.white, "It's just coffee."));
	}
	else {
		StartCoroutine(script1.textbox("What's in the cup that's so important?",1, Color.white, "It's just coffee."));
	}
	// The only case that calls cheevo, after the scene has already been closed by clearphase.
	script1.cheevo("coffee");
break;
}
}
}
