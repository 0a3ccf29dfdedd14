/*
 * Runs the urinal scenario as a chain of string-named phases that move on mainly through timeouts.
 * Update passes any pending levelphaser value to level once and then clears it. Each case sets the
 * bro's eyes and mouth and registers gaze goals. Case "0" also shows the mullet sprites in one
 * region. All goals here are phaseless and lead to a warning case that ends the round through
 * clearphase. Outlasting the timed steps reaches "4_timeout", the success case.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class scenarios_urinal : MonoBehaviour {
public AudioClip bgaud;
public Color textcolor;
public GameObject guy_mouth;
public GameObject bro_mouth;
/// <summary>
/// Music that replaces bgaud when the round is won.
/// </summary>
public AudioClip bgaud2;


//called in update
public void Update () {
		// Runs level once for each value placed in levelphaser, then clears it.
		var reuse = GetComponent<scenarios_reuse>();
		if(reuse.levelphaser != null){
		level(reuse.levelphaser);
		reuse.levelphaser = null;
		} 
}


public void level(string phase){

var reuse = GetComponent<scenarios_reuse>();
var sounds = GetComponent<sndcontrol>();
anims anim = GetComponent<anims>();



var eyes = GetComponent<eyesfollowmouse>();

GameObject obj = null;


//initialize
switch(phase){
//-0-
case "0":

		anim.retainer().mainmenumouth = "mad";

	sounds.play(bgaud,100,0);

	// The mullet sprites show only in region "aus". Each path must exist, because Find returns
	// null otherwise.
	obj = GameObject.Find("BRO/mullet shadow");
	obj.GetComponent<SpriteRenderer>().enabled=(reuse.currentregion=="aus")?true:false;
	obj = GameObject.Find("BRO/mullet back");
	obj.GetComponent<SpriteRenderer>().enabled=(reuse.currentregion=="aus")?true:false;
	obj = GameObject.Find("BRO/mullet plate");
	obj.GetComponent<SpriteRenderer>().enabled=(reuse.currentregion=="aus")?true:false;

	eyes.npc_botheyes("bro,wall_6_1,wall_6_1");
	anim.gotoAndPlay(bro_mouth,"basic");
	anim.gotoAndPlay(guy_mouth,"basic");

	reuse.levelphase = "1";

	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox("Aw mate, I'm busting.",0,textcolor));
	else StartCoroutine(reuse.textbox("Politely use the public urinal alongside a urinating neighbor.",0,textcolor));

break;
//-1-
case "1":

			// The round's first step lasts 5000 via timeforce. Slot 4 stays empty until
			// "3_timeout" fills it.
			reuse.timeforce(5000,0);
		reuse.cleargoals();
					reuse.addgoal(0,new Hashtable{{"type","stare"},{"gaze","npc"},{"time",2000},{"otime",2000},{"prog",0},{"goal","creep"},{"phaseless",true}});
					reuse.addgoal(1,new Hashtable{{"type","stare"},{"gaze","penis"},{"time",2000},{"otime",2000},{"prog",0},{"goal","starecock"},{"phaseless",true}});
					reuse.addgoal(2,new Hashtable{{"type","glance"},{"gaze","penis"},{"count",4},{"prog",0},{"goal","glancecock"},{"phaseless",true}});
					reuse.addgoal(3,new Hashtable{{"type","stare"},{"gaze","hair"},{"time",2000},{"otime",2000},{"prog",0},{"goal","hair"},{"phaseless",true}});
					reuse.addgoal(5,new Hashtable{{"type","glancebetween"},{"gaze","penis,mcpenis"},{"count",6},{"prog",0},{"goal","comparepenis"},{"phaseless",true}});
					reuse.addgoal(6,new Hashtable{{"type","stare"},{"gaze","vision"},{"view",1},{"time",3000},{"otime",3000},{"prog",0},{"goal","weirdo"},{"phaseless",true}});
					reuse.addgoal(7,new Hashtable{{"type","antilook"},{"gaze","mcpenis"},{"time",4500},{"prog",0},{"goal","stayfocused"},{"phaseless",true}});
		reuse.levelphase = "2";

break;
//-3-
case "2_timeout":
		// An empty table goes into slot 1, where case "1" put the stare goal that leads to
		// "starecock", just before the bro looks over.
		reuse.addgoal(1,new Hashtable());
	eyes.npc_botheyes("bro,mcpenis_18_60,mcpenis_18_60");
	anim.gotoAndPlay(bro_mouth,"basic");
			reuse.timeforce(500,0);
		reuse.levelphase = "3";
break;
//-4-
case "3_timeout":

	eyes.npc_botheyes("bro,penis_18_120,penis_18_120");
	anim.gotoAndPlay(bro_mouth,"basic");
	
			reuse.timeforce(4000,0);
		reuse.levelphase = "4";
		
					// Slot 7 is registered again with 3500 instead of 4500. Slot 4's reaction and
					// unreaction strings use the same format npc_botheyes takes.
					reuse.addgoal(7,new Hashtable{{"type","antilook"},{"gaze","mcpenis"},{"time",3500},{"prog",0},{"goal","stayfocused"},{"phaseless",true}});
					reuse.addgoal(4,new Hashtable{{"type","look"},{"gaze","left"},{"time",5000},{"prog",0},{"goal","stayfocused"},{"phaseless",true},{"reaction","bro,mc_18_120,mc_18_120"},{"unreaction","bro,penis_18_120,penis_18_120"}});

		
break;
//-5-
case "4_timeout":
		anim.retainer().mainmenumouth = "happy";

		// Success swaps the background audio, sets the main-menu mouth to "happy", and passes 2 to
		// textbox instead of the 1 used by the warnings.
		sounds.stop(bgaud);
		sounds.play(bgaud2,100,0);

	anim.gotoAndPlay(bro_mouth,"mad");
	reuse.clearphase();
	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox("You pissed. g'donya. Want a frickin' medal?",2,textcolor));
	else StartCoroutine(reuse.textbox("Congratulations.\nYou've negotiated a social situation at a public urinal successfully.",2,textcolor));
break;
//anoying
case "creep":	reuse.clearphase();
	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox("Not sure you really want to be looking lovingly into his eyes at this moment.",1,Color.white));
	else StartCoroutine(reuse.textbox("Maintaining eye contact is dissuaded in this situation.",1,Color.white));
break;
//peen-starer
case "starecock":	reuse.clearphase();
	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox("If you're gonna be a watersports poof in here, maybe a bit more... clandestine?",1,Color.white));
	else StartCoroutine(reuse.textbox("Staring at other's genitals is not encouraged.",1,Color.white));
break;
//peen-comparator
case "comparepenis":	reuse.clearphase();
	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox("Yeah mate, he's bigger than you.",1,Color.white));
	else StartCoroutine(reuse.textbox("You may lose self-confidence doing this.",1,Color.white));
break;
//peen-glancer
case "glancecock":	reuse.clearphase();
	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox("Quit looking over at his cock ya bloody poofter.",1,Color.white));
	else StartCoroutine(reuse.textbox("Keep glances at other's genitals to a minimum.",1,Color.white));
break;
case "stayfocused":	reuse.clearphase();
	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox("Oi mate, eyes on the trough lolly.",1,Color.white));
	else StartCoroutine(reuse.textbox("Do not allow your gaze to wander off from your task.",1,Color.white));
break;
case "hair":
	reuse.clearphase();
	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox("You acting like you never seen a mullet on a bogan before.",1,Color.white));
	else StartCoroutine(reuse.textbox("Yes, his hair is sticking up but that's not your concern.",1,Color.white));
	// This warning also calls cheevo after the message coroutine starts.
	reuse.cheevo("antenna");
break;
//generic warnings
case "weirdo":

	reuse.clearphase();
	// Random.Range with two int arguments returns 0 or 1, because the upper bound is exclusive.
	// Floor leaves that value unchanged, so each message has a 1 in 2 chance.
	float ri = Mathf.Floor(Random.Range(0,2));
	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox((ri==0)?"You dumbcunt.":"Quit monging out.",1,Color.white));
	else StartCoroutine(reuse.textbox((ri==0)?"You appear to need medical attention.":"This behavior may attract unwanted attention.",1,Color.white));
break;
}
}
}
