using UnityEngine;
using System.Collections;
[System.Serializable]
public class scenarios_urinal : MonoBehaviour {
public AudioClip bgaud;
public Color textcolor;
public GameObject guy_mouth;
public GameObject bro_mouth;
public AudioClip bgaud2;


//called in update
public void Update () {
		var aa = GetComponent<scenarios_reuse>();
		if(aa.levelphaser != null){
		level(aa.levelphaser);
		aa.levelphaser = null;
		} 
}


public void level(string phase){

var aa = GetComponent<scenarios_reuse>();
var sounds = GetComponent<sndcontrol>();
anims anim = GetComponent<anims>();



var eyes = GetComponent<eyesfollowmouse>();

GameObject obj = null;


//initialize
switch(phase){
//-0-
case "0":

		var aaa = GetComponent<anims>();
		aaa.retainer().mainmenumouth = "mad";

	sounds.play(bgaud,100,0);

	obj = GameObject.Find("BRO/mullet shadow");
	// The mullet sprites show only in the "aus" region. The "hair" goal and its messages point at
	// them.
	obj.GetComponent<SpriteRenderer>().enabled=(aa.currentregion=="aus")?true:false;
	obj = GameObject.Find("BRO/mullet back");
	obj.GetComponent<SpriteRenderer>().enabled=(aa.currentregion=="aus")?true:false;
	obj = GameObject.Find("BRO/mullet plate");
	obj.GetComponent<SpriteRenderer>().enabled=(aa.currentregion=="aus")?true:false;

	eyes.npc_botheyes("bro,wall_6_1,wall_6_1");
	anim.gotoAndPlay(bro_mouth,"basic");
	anim.gotoAndPlay(guy_mouth,"basic");

	aa.levelphase = "1";

	if(aa.currentregion=="aus")StartCoroutine(aa.textbox("Aw mate, I'm busting.",0,textcolor));
	else StartCoroutine(aa.textbox("Politely use the public urinal alongside a urinating neighbor.",0,textcolor));

break;
//-1-
case "1":

			// Phase 1 has no success goal. Surviving the 5000 ms without setting off any goal
			// leads to "2_timeout".
			aa.timeforce(5000,0);
		aa.cleargoals();
					aa.addgoal(0,new Hashtable{{"type","stare"},{"gaze","npc"},{"time",2000},{"otime",2000},{"prog",0},{"goal","creep"},{"phaseless",true}});
					aa.addgoal(1,new Hashtable{{"type","stare"},{"gaze","penis"},{"time",2000},{"otime",2000},{"prog",0},{"goal","starecock"},{"phaseless",true}});
					// The glance goals count separate looks ("count") instead of timing them.
					// glancebetween counts alternations between the two listed gazes.
					aa.addgoal(2,new Hashtable{{"type","glance"},{"gaze","penis"},{"count",4},{"prog",0},{"goal","glancecock"},{"phaseless",true}});
					aa.addgoal(3,new Hashtable{{"type","stare"},{"gaze","hair"},{"time",2000},{"otime",2000},{"prog",0},{"goal","hair"},{"phaseless",true}});
					aa.addgoal(5,new Hashtable{{"type","glancebetween"},{"gaze","penis,mcpenis"},{"count",6},{"prog",0},{"goal","comparepenis"},{"phaseless",true}});
					aa.addgoal(6,new Hashtable{{"type","stare"},{"gaze","vision"},{"view",1},{"time",3000},{"otime",3000},{"prog",0},{"goal","weirdo"},{"phaseless",true}});
					// antilook triggers when the gaze stays off "mcpenis" for "time" ms.
					aa.addgoal(7,new Hashtable{{"type","antilook"},{"gaze","mcpenis"},{"time",4500},{"prog",0},{"goal","stayfocused"},{"phaseless",true}});
		aa.levelphase = "2";

break;
//-3-
case "2_timeout":
		// Replaces slot 1 (the "starecock" stare) with an empty goal. This switches it off while
		// the neighbour looks over.
		aa.addgoal(1,new Hashtable());
	eyes.npc_botheyes("bro,mcpenis_18_60,mcpenis_18_60");
	anim.gotoAndPlay(bro_mouth,"basic");
			aa.timeforce(500,0);
		aa.levelphase = "3";
break;
//-4-
case "3_timeout":

	eyes.npc_botheyes("bro,penis_18_120,penis_18_120");
	anim.gotoAndPlay(bro_mouth,"basic");
	
			aa.timeforce(4000,0);
		aa.levelphase = "4";
		
					// Resets the stay-focused check with a shorter 3500 ms window for the final
					// phase.
					aa.addgoal(7,new Hashtable{{"type","antilook"},{"gaze","mcpenis"},{"time",3500},{"prog",0},{"goal","stayfocused"},{"phaseless",true}});
					// The "reaction" and "unreaction" strings use the same format as npc_botheyes.
					// The neighbour looks at the player while the gaze is on "left" and looks back
					// down when it leaves.
					aa.addgoal(4,new Hashtable{{"type","look"},{"gaze","left"},{"time",5000},{"prog",0},{"goal","stayfocused"},{"phaseless",true},{"reaction","bro,mc_18_120,mc_18_120"},{"unreaction","bro,penis_18_120,penis_18_120"}});

		
break;
//-5-
case "4_timeout":
		// aaa is the local declared in case "0", which shares this switch scope.
		aaa = GetComponent<anims>();
		aaa.retainer().mainmenumouth = "happy";

		// Stops the scene music before playing bgaud2, so the two tracks do not overlap.
		sounds.stop(bgaud);
		sounds.play(bgaud2,100,0);

	anim.gotoAndPlay(bro_mouth,"mad");
	aa.clearphase();
	if(aa.currentregion=="aus")StartCoroutine(aa.textbox("You pissed. g'donya. Want a frickin' medal?",2,textcolor));
	else StartCoroutine(aa.textbox("Congratulations.\nYou've negotiated a social situation at a public urinal successfully.",2,textcolor));
break;
//anoying
case "creep":	aa.clearphase();
	if(aa.currentregion=="aus")StartCoroutine(aa.textbox("Not sure you really want to be looking lovingly into his eyes at this moment.",1,Color.white));
	else StartCoroutine(aa.textbox("Maintaining eye contact is dissuaded in this situation.",1,Color.white));
break;
//peen-starer
case "starecock":	aa.clearphase();
	if(aa.currentregion=="aus")StartCoroutine(aa.textbox("If you're gonna be a watersports poof in here, maybe a bit more... clandestine?",1,Color.white));
	else StartCoroutine(aa.textbox("Staring at other's genitals is not encouraged.",1,Color.white));
break;
//peen-comparator
case "comparepenis":	aa.clearphase();
	if(aa.currentregion=="aus")StartCoroutine(aa.textbox("Yeah mate, he's bigger than you.",1,Color.white));
	else StartCoroutine(aa.textbox("You may lose self-confidence doing this.",1,Color.white));
break;
//peen-glancer
case "glancecock":	aa.clearphase();
	if(aa.currentregion=="aus")StartCoroutine(aa.textbox("Quit looking over at his cock ya bloody poofter.",1,Color.white));
	else StartCoroutine(aa.textbox("Keep glances at other's genitals to a minimum.",1,Color.white));
break;
case "stayfocused":	aa.clearphase();
	if(aa.currentregion=="aus")StartCoroutine(aa.textbox("Oi mate, eyes on the trough lolly.",1,Color.white));
	else StartCoroutine(aa.textbox("Do not allow your gaze to wander off from your task.",1,Color.white));
break;
case "hair":
	aa.clearphase();
	if(aa.currentregion=="aus")StartCoroutine(aa.textbox("You acting like you never seen a mullet on a bogan before.",1,Color.white));
	else StartCoroutine(aa.textbox("Yes, his hair is sticking up but that's not your concern.",1,Color.white));
	// The "hair" failure also awards the "antenna" achievement.
	aa.cheevo("antenna");
break;
//generic warnings
case "weirdo":

	aa.clearphase();
	// The int overload of Random.Range excludes the upper bound, so ri is 0 or 1. Floor changes
	// nothing here.
	float ri = Mathf.Floor(Random.Range(0,2));
	if(aa.currentregion=="aus")StartCoroutine(aa.textbox((ri==0)?"You dumbcunt.":"Quit monging out.",1,Color.white));
	else StartCoroutine(aa.textbox((ri==0)?"You appear to need medical attention.":"This behavior may attract unwanted attention.",1,Color.white));
break;
}
}
}
