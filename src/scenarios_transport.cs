using UnityEngine;
using System.Collections;
[System.Serializable]
public class scenarios_transport : MonoBehaviour {
public AudioClip bgaud;
public Color textcolor;
public GameObject guy_mouth;
public GameObject girl_mouth;
private int anmationtimer = 0;
public GameObject CameraObject;


//called in update
public void Update () {
		// levelphaser carries a phase name to run. It is cleared right after level() so each
		// request runs only once, and the new phase can set the next one.
		var aa = GetComponent<scenarios_reuse>();
		if(aa.levelphaser != null){
		level(aa.levelphaser);
		aa.levelphaser = null;
		} 

	animationspecials((int)aa.getTimer());
}

/// <summary>
/// Schedules camera shakes from the scenario timer. When the timer passes anmationtimer, the next
/// shake is pushed 100 ms to 700 ms ahead, e.g. milli 1000 gives 1000 + (1000 % 7)*100 + 100 =
/// 1700.
/// </summary>
public void animationspecials(int milli){

			if(anmationtimer<milli){
// This must stay ahead of milli, or a shake would restart on every frame.
anmationtimer = milli + (milli % 7) * 100 + 100;
				var aaa = GetComponent<anims>();
				aaa.gotoAndPlay(CameraObject,"screenshake");
			}

}

/// <summary>
/// two picks the second set of plate, shadow and back sprites. In the "jpn" region the plain plate
/// sprites stay hidden and the "breasts" variants show instead, so exactly one plate sprite is
/// visible for each value of two.
/// </summary>
public void setbook(bool two){

var aa = GetComponent<scenarios_reuse>();
GameObject bb = null;

//11
	bb = GameObject.Find("GIRL/plate");
	// GameObject.Find returns null if the GIRL hierarchy or the child name differs, and this line
	// then throws.
	bb.GetComponent<SpriteRenderer>().enabled=(aa.currentregion == "jpn" || two==true)?false:true;
	bb = GameObject.Find("GIRL/plate breasts");
	bb.GetComponent<SpriteRenderer>().enabled=(aa.currentregion == "jpn" && two==false)?true:false;
//22
	bb = GameObject.Find("GIRL/plate2");
	bb.GetComponent<SpriteRenderer>().enabled=(aa.currentregion == "jpn" || two==false)?false:true;
	//22-b
	bb = GameObject.Find("GIRL/plate2 breasts");
	bb.GetComponent<SpriteRenderer>().enabled=(aa.currentregion == "jpn" && two==true)?true:false;

//33 plateshadow
	bb = GameObject.Find("GIRL/shadow");
	bb.GetComponent<SpriteRenderer>().enabled=(two==true)?false:true;
	bb = GameObject.Find("GIRL/shadow2");
	bb.GetComponent<SpriteRenderer>().enabled=(two==true)?true:false;

//44 plateback
	bb = GameObject.Find("GIRL/back");
	bb.GetComponent<SpriteRenderer>().enabled=(two==true)?false:true;
	bb = GameObject.Find("GIRL/back2");
	bb.GetComponent<SpriteRenderer>().enabled=(two==true)?true:false;

}



/// <summary>
/// Phase state machine. The "N_goal" and "N_timeout" cases are the outcomes of the goals set in
/// phase N. Setting levelphase names the phase whose outcome comes next.
/// </summary>
public void level(string phase){

var aa = GetComponent<scenarios_reuse>();
var sounds = GetComponent<sndcontrol>();
anims anim = GetComponent<anims>();
var eyes = GetComponent<eyesfollowmouse>();



//initialize
switch(phase){
//-0-
case "0":

		var aaa = GetComponent<anims>();
		aaa.retainer().mainmenumouth = "mad";

	sounds.play(bgaud,100,0);

setbook(false);


	eyes.npc_botheyes("girl,book_10_1,book_10_1");
	anim.gotoAndPlay(girl_mouth,"basic");
	anim.gotoAndPlay(guy_mouth,"basic");

	aa.levelphase = "1";

	// Every textbox call in this class uses 0 for the intro, 1 for a failure message and 2 for
	// success.
	if(aa.currentregion=="aus")StartCoroutine(aa.textbox("Chat up that cute girl.",0,textcolor));
	else StartCoroutine(aa.textbox("Strike up a conversation with your transport partner.",0,textcolor));

break;

//-1-
case "1":
		// Goal ids are slots, and the "goal" value names the phase that runs when a goal
		// completes. Goals marked phaseless lead to failure messages while this phase stays as it
		// is.
		aa.cleargoals();

					aa.addgoal(0,new Hashtable{{"type","look"},{"gaze","npc"},{"time",2000},{"prog",0},{"goal","creep"},{"phaseless",true}});
					aa.addgoal(1,new Hashtable{{"type","stare"},{"gaze","book"},{"time",3000},{"otime",3000},{"prog",0},{"goal","goal"}});
					aa.addgoal(2,new Hashtable{{"type","stare"},{"gaze","vision"},{"view",1},{"time",3000},{"otime",3000},{"prog",0},{"goal","weirdo"},{"phaseless",true}});
					aa.addgoal(3,new Hashtable{{"type","stare"},{"gaze","window"},{"time",2400},{"otime",2400},{"prog",0},{"goal","window"},{"phaseless",true}});

					aa.addgoal(4,new Hashtable{{"type","stare"},{"gaze","mcpenis"},{"time",3000},{"otime",3000},{"prog",0},{"goal","penis"},{"phaseless",true}});

		aa.levelphase = "2";

break;

//-3-
case "2_goal":


	eyes.npc_botheyes("girl,mc_9_120,mc_9_120");
	anim.gotoAndPlay(girl_mouth,"basic");

			// The first argument looks like milliseconds, going by the goal "time" values. When it
			// runs out, the "3_timeout" failure follows unless the goals are met first.
			aa.timeforce(2000,0);
		aa.cleargoals();
					aa.addgoal(0,new Hashtable{{"type","look"},{"gaze","npc"},{"time",200},{"prog",0},{"goal","goal"}});
					aa.addgoal(1,new Hashtable{{"type","look"},{"gaze","book"},{"time",800},{"prog",0},{"goal","goal"}});
		aa.levelphase = "3";
break;
//-4-
case "3_timeout":

	eyes.npc_botheyes("girl,book_10_200,book_10_200");
	anim.gotoAndPlay(girl_mouth,"basic");

	aa.clearphase();
	if(aa.currentregion=="aus")StartCoroutine(aa.textbox("Don't shy off, you almost had it.",1,Color.white));
	else StartCoroutine(aa.textbox("She showed interest but you were too skiddish.",1,Color.white));
break;
//-5-
case "3_goal":
		// The girl has turned to the second page of her book, so the second set of sprites is
		// used.
		setbook(true);

	eyes.npc_botheyes("girl,mc_10_120,mc_10_120");
	anim.gotoAndPlay(girl_mouth,"happy talk");

			aa.timeforce(4000,0);
		aa.cleargoals();
					// The "action" and "inaction" animations seem to switch the mouth while the
					// player holds or breaks eye contact.
					aa.addgoal(0,new Hashtable{{"type","stare"},{"gaze","npc"},{"time",2000},{"otime",2000},{"prog",0},{"goal","goal"},{"action","basic talk"},{"inaction","basic"}});

					aa.addgoal(1,new Hashtable{{"type","stare"},{"gaze","vision"},{"view",1},{"time",3000},{"otime",3000},{"prog",0},{"goal","weirdo"},{"phaseless",true}});
		aa.levelphase = "4";

break;
//-6-
case "4_timeout":

	anim.gotoAndPlay(girl_mouth,"mad");

	aa.clearphase();
	if(aa.currentregion=="aus")StartCoroutine(aa.textbox("You gotta look a woman in the eyes, mate. In the eyes.",1,Color.white));
else StartCoroutine(aa.textbox("You need to make eye contact with people when they talk to you.",1,Color.white));
break;
//-7-
case "4_goal":

	anim.gotoAndPlay(girl_mouth,"happy");
	anim.gotoAndPlay(guy_mouth,"happy");
	
	aa.clearphase();
	if(aa.currentregion=="aus")StartCoroutine(aa.textbox("Oi, i think she likes you.",2,textcolor));
	else StartCoroutine(aa.textbox("Congratulations.\nYou gained a romantic interest.",2,textcolor));

				// Reassigns the aaa local declared in case "0". This works because switch sections
				// share one scope.
				aaa = GetComponent<anims>();
				aaa.retainer().mainmenumouth = "happy";

	// Saves progress level 3 and flags the "transport" achievement through the retainer.
	aa.saveprogress(3);
	aaa.retainer().awardachievement = "transport";

break;

//-8-
case "creep":

	eyes.npc_botheyes("girl,mc_10_120,mc_10_120");
	anim.gotoAndPlay(girl_mouth,"mad");

			// The creep path runs two timeouts in a row (900 ms, then 1000 ms) so the girl reacts
			// before the failure message shows.
			aa.timeforce(900,0);
		aa.cleargoals();
		aa.levelphase = "creep1";

break;
//-9-
case "creep1_timeout":
	eyes.npc_botheyes("girl,book_10_200,book_10_200");
	anim.gotoAndPlay(girl_mouth,"mad");

			aa.timeforce(1000,0);
		aa.levelphase = "creep2";
break;
//-10-
case "creep2_timeout":

	aa.clearphase();
	if(aa.currentregion=="aus")StartCoroutine(aa.textbox("Don't be such a creeper.",1,Color.white));
	else StartCoroutine(aa.textbox("She was creeped out by your attempt at social interaction.",1,Color.white));
break;
//generic warnings
case "weirdo":

	aa.clearphase();
	if(aa.currentregion=="aus")StartCoroutine(aa.textbox("Yeah, nah.",1,Color.white));
	else StartCoroutine(aa.textbox("This behavior isn't unexpected on public transport but also not the best practice. Please restrain yourself in future.",1,Color.white));
break;
//generic warnings
case "window":

	aa.clearphase();
	if(aa.currentregion=="aus")StartCoroutine(aa.textbox("Do you do that thing where you imagine skateboarder grinding on the stuff going past? Or maybe you use Sanic?",1,Color.white));
	else StartCoroutine(aa.textbox("Staring out the window will not start a conversation.",1,Color.white));
break;
//generic warnings
case "penis":

	aa.clearphase();
	if(aa.currentregion=="aus")StartCoroutine(aa.textbox("Oi, whatcha lookin' at yer testes for?",1,Color.white));
	else StartCoroutine(aa.textbox("Staring at your... feet will not start a conversation.",1,Color.white));
break;
}
}
}
