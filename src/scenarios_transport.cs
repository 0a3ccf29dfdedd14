/*
 * Runs the transport scenario as a chain of string-named phases. Each frame Update hands any
 * pending levelphaser value to level once, clears it, and then schedules camera shakes from the
 * scenario timer. Each case in level sets the girl's eyes and mouths, registers gaze goals, and
 * sets levelphase for the next step. The case labels look like earlier levelphase values followed
 * by _goal or _timeout. The book path leads to success, the creep path runs through two timeouts,
 * and the warnings end the round through clearphase.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class scenarios_transport : MonoBehaviour {
public AudioClip bgaud;
public Color textcolor;
public GameObject guy_mouth;
public GameObject girl_mouth;
/// <summary>
/// Timer value after which the next camera shake fires. It starts at 0, so the first call with a
/// positive timer shakes at once.
/// </summary>
private int animationtimer = 0;
public GameObject CameraObject;


//called in update
public void Update () {
		// Clearing levelphaser after the call means a phase is run only once, not again on every
		// following frame.
		var reuse = GetComponent<scenarios_reuse>();
		if(reuse.levelphaser != null){
		level(reuse.levelphaser);
		reuse.levelphaser = null;
		} 

	// The timer is truncated to int, and shakes are scheduled every frame whatever the phase.
	animationspecials((int)reuse.getTimer());
}

/// <summary>
/// Schedules camera shakes from the scenario timer. When the timer passes animationtimer, the next
/// shake is pushed 100 ms to 700 ms ahead, e.g. milli 1000 gives 1000 + (1000 % 7)*100 + 100 =
/// 1700.
/// </summary>
public void animationspecials(int milli){

			// The comparison is strict, so a timer of 0 or less never shakes.
			if(animationtimer<milli){
animationtimer = milli + (milli % 7) * 100 + 100;
				var anim = GetComponent<anims>();
				anim.gotoAndPlay(CameraObject,"screenshake");
			}

}

/// <summary>
/// Shows the first sprite set under GIRL when two is false and the second when it is true. In every
/// combination exactly one of the four plate sprites is on: region "jpn" gets a breasts variant and
/// other regions get the plain one. Each path must exist in the scene, because GameObject.Find
/// returns null for a missing object.
/// </summary>
public void setbook(bool two){

var reuse = GetComponent<scenarios_reuse>();
GameObject obj = null;

//11
	obj = GameObject.Find("GIRL/plate");
	obj.GetComponent<SpriteRenderer>().enabled=(reuse.currentregion == "jpn" || two==true)?false:true;
	obj = GameObject.Find("GIRL/plate breasts");
	obj.GetComponent<SpriteRenderer>().enabled=(reuse.currentregion == "jpn" && two==false)?true:false;
//22
	obj = GameObject.Find("GIRL/plate2");
	obj.GetComponent<SpriteRenderer>().enabled=(reuse.currentregion == "jpn" || two==false)?false:true;
	//22-b
	obj = GameObject.Find("GIRL/plate2 breasts");
	obj.GetComponent<SpriteRenderer>().enabled=(reuse.currentregion == "jpn" && two==true)?true:false;

//33 plateshadow
	obj = GameObject.Find("GIRL/shadow");
	// Shadow and back sprites depend only on two, not on region.
	obj.GetComponent<SpriteRenderer>().enabled=(two==true)?false:true;
	obj = GameObject.Find("GIRL/shadow2");
	obj.GetComponent<SpriteRenderer>().enabled=(two==true)?true:false;

//44 plateback
	obj = GameObject.Find("GIRL/back");
	obj.GetComponent<SpriteRenderer>().enabled=(two==true)?false:true;
	obj = GameObject.Find("GIRL/back2");
	obj.GetComponent<SpriteRenderer>().enabled=(two==true)?true:false;

}



/// <summary>
/// Runs the setup for one phase. A phase string that matches no case does nothing.
/// </summary>
public void level(string phase){

var reuse = GetComponent<scenarios_reuse>();
var sounds = GetComponent<sndcontrol>();
anims anim = GetComponent<anims>();
var eyes = GetComponent<eyesfollowmouse>();



//initialize
switch(phase){
//-0-
case "0":

		// The main-menu mouth stays "mad" unless the round reaches "4_goal".
		anim.retainer().mainmenumouth = "mad";

	sounds.play(bgaud,100,0);

setbook(false);


	eyes.npc_botheyes("girl,book_10_1,book_10_1");
	anim.gotoAndPlay(girl_mouth,"basic");
	anim.gotoAndPlay(guy_mouth,"basic");

	reuse.levelphase = "1";

	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox("Chat up that cute girl.",0,textcolor));
	else StartCoroutine(reuse.textbox("Strike up a conversation with your transport partner.",0,textcolor));

break;

//-1-
case "1":
		reuse.cleargoals();

					// Goals 0, 2, 3 and 4 are phaseless and lead to the creep, weirdo, window and
					// penis cases. Only goal 1, staring at the book for 3000, names "goal".
					reuse.addgoal(0,new Hashtable{{"type","look"},{"gaze","npc"},{"time",2000},{"prog",0},{"goal","creep"},{"phaseless",true}});
					reuse.addgoal(1,new Hashtable{{"type","stare"},{"gaze","book"},{"time",3000},{"otime",3000},{"prog",0},{"goal","goal"}});
					reuse.addgoal(2,new Hashtable{{"type","stare"},{"gaze","vision"},{"view",1},{"time",3000},{"otime",3000},{"prog",0},{"goal","weirdo"},{"phaseless",true}});
					reuse.addgoal(3,new Hashtable{{"type","stare"},{"gaze","window"},{"time",2400},{"otime",2400},{"prog",0},{"goal","window"},{"phaseless",true}});

					reuse.addgoal(4,new Hashtable{{"type","stare"},{"gaze","mcpenis"},{"time",3000},{"otime",3000},{"prog",0},{"goal","penis"},{"phaseless",true}});

		reuse.levelphase = "2";

break;

//-3-
case "2_goal":


	eyes.npc_botheyes("girl,mc_9_120,mc_9_120");
	anim.gotoAndPlay(girl_mouth,"basic");

			reuse.timeforce(2000,0);
		reuse.cleargoals();
					// Both new goals name "goal"; "3_timeout" is the other case handled for
					// levelphase "3".
					reuse.addgoal(0,new Hashtable{{"type","look"},{"gaze","npc"},{"time",200},{"prog",0},{"goal","goal"}});
					reuse.addgoal(1,new Hashtable{{"type","look"},{"gaze","book"},{"time",800},{"prog",0},{"goal","goal"}});
		reuse.levelphase = "3";
break;
//-4-
case "3_timeout":

	eyes.npc_botheyes("girl,book_10_200,book_10_200");
	anim.gotoAndPlay(girl_mouth,"basic");

	reuse.clearphase();
	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox("Don't shy off, you almost had it.",1,Color.white));
	else StartCoroutine(reuse.textbox("She showed interest but you were too skiddish.",1,Color.white));
break;
//-5-
case "3_goal":
		// The second sprite set stays on until case "0" calls setbook(false) again.
		setbook(true);

	eyes.npc_botheyes("girl,mc_10_120,mc_10_120");
	anim.gotoAndPlay(girl_mouth,"happy talk");

			reuse.timeforce(4000,0);
		reuse.cleargoals();
					// The action and inaction values are names of the same kind that gotoAndPlay
					// takes here, "basic talk" and "basic".
					reuse.addgoal(0,new Hashtable{{"type","stare"},{"gaze","npc"},{"time",2000},{"otime",2000},{"prog",0},{"goal","goal"},{"action","basic talk"},{"inaction","basic"}});

					reuse.addgoal(1,new Hashtable{{"type","stare"},{"gaze","vision"},{"view",1},{"time",3000},{"otime",3000},{"prog",0},{"goal","weirdo"},{"phaseless",true}});
		reuse.levelphase = "4";

break;
//-6-
case "4_timeout":

	anim.gotoAndPlay(girl_mouth,"mad");

	reuse.clearphase();
	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox("You gotta look a woman in the eyes, mate. In the eyes.",1,Color.white));
else StartCoroutine(reuse.textbox("You need to make eye contact with people when they talk to you.",1,Color.white));
break;
//-7-
case "4_goal":

	anim.gotoAndPlay(girl_mouth,"happy");
	anim.gotoAndPlay(guy_mouth,"happy");
	
	reuse.clearphase();
	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox("Oi, i think she likes you.",2,textcolor));
	else StartCoroutine(reuse.textbox("Congratulations.\nYou gained a romantic interest.",2,textcolor));

				anim.retainer().mainmenumouth = "happy";

	reuse.saveprogress(3);
	anim.retainer().awardachievement = "transport";

break;

//-8-
case "creep":

	eyes.npc_botheyes("girl,mc_10_120,mc_10_120");
	anim.gotoAndPlay(girl_mouth,"mad");

			// Goals are cleared, so the creep chain moves only through the two timeouts, 900 and
			// then 1000, before "creep2_timeout" ends the round.
			reuse.timeforce(900,0);
		reuse.cleargoals();
		reuse.levelphase = "creep1";

break;
//-9-
case "creep1_timeout":
	eyes.npc_botheyes("girl,book_10_200,book_10_200");
	anim.gotoAndPlay(girl_mouth,"mad");

			reuse.timeforce(1000,0);
		reuse.levelphase = "creep2";
break;
//-10-
case "creep2_timeout":

	reuse.clearphase();
	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox("Don't be such a creeper.",1,Color.white));
	else StartCoroutine(reuse.textbox("She was creeped out by your attempt at social interaction.",1,Color.white));
break;
//generic warnings
case "weirdo":

	// Every failure message passes 1 as the second textbox argument. Success passes 2 and the
	// opening prompt passes 0.
	reuse.clearphase();
	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox("Yeah, nah.",1,Color.white));
	else StartCoroutine(reuse.textbox("This behavior isn't unexpected on public transport but also not the best practice. Please restrain yourself in future.",1,Color.white));
break;
//generic warnings
case "window":

	reuse.clearphase();
	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox("Do you do that thing where you imagine skateboarder grinding on the stuff going past? Or maybe you use Sanic?",1,Color.white));
	else StartCoroutine(reuse.textbox("Staring out the window will not start a conversation.",1,Color.white));
break;
//generic warnings
case "penis":

	reuse.clearphase();
	if(reuse.currentregion=="aus")StartCoroutine(reuse.textbox("Oi, whatcha lookin' at yer testes for?",1,Color.white));
	else StartCoroutine(reuse.textbox("Staring at your... feet will not start a conversation.",1,Color.white));
break;
}
}
}
