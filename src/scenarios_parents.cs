/*
 * Drives a meeting-the-parents scene as a string-keyed state machine spread over four Unity
 * scenes: parents, parents_dad, parents_mom and parents_end. Update polls levelphaser on the
 * sibling scenarios_reuse component and feeds each value to level. Each case in level sets mouth
 * animations and NPC gaze, registers gaze goals by slot number, starts timers with timeforce and
 * stores the next phase in levelphase. A case named after a phase plus "_timeout" or "_goal" pairs
 * with the timeforce call or the "goal" entry set in the case before it. Named goals such as
 * "fart" or "breasts" lead to failure text. A dog-glance counter in goal slot 7 survives goal
 * clears and scene loads and decides the closing message.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class scenarios_parents : MonoBehaviour {
	/// <summary>
	/// Background clip, started at volume 100 only in the start_parents case; the later scenes do
	/// not start it again here.
	/// </summary>
	public AudioClip bgaud;
	/// <summary>
	/// Used for intro, success and final textboxes; failure textboxes use Color.white instead.
	/// </summary>
	public Color textcolor;
  /// <summary>
  /// The four mouth objects are the targets of an.gotoAndPlay, which is handed animation names such
  /// as "happy", "basic talk" or "mad".
  /// </summary>
  public GameObject guy_mouth;
	public GameObject girl_mouth;
	public GameObject mom_mouth;
	public GameObject dad_mouth;
	/// <summary>
	/// farty picks one of these five clips, each with the same odds.
	/// </summary>
	public AudioClip fart0;
	public AudioClip fart1;
	public AudioClip fart2;
	public AudioClip fart3;
	public AudioClip fart4;

	/// <summary>
	/// Runs every frame. A non-null levelphaser is passed to level once and then set to null, so
	/// the same phase is not handled again on the next frame.
	/// </summary>
	public void  Update (){
		scenarios_reuse sr= GetComponent<scenarios_reuse>();
		if(sr.levelphaser!=null){
			level(sr.levelphaser);
			sr.levelphaser=null;
		}
	}

	public void  farty (){
		sndcontrol sn= GetComponent<sndcontrol>();
		// Random.Range with int arguments excludes the maximum, so it yields 1 to 10 and vol lies
		// between 73 and 100. For example, a roll of 4 gives 70 + 4 * 3 = 82.
		int vol= (int)(70+Mathf.Floor(Random.Range(1,11))*3);
		// The roll is 0 to 4, matching the five branches below, so exactly one clip plays; Floor
		// does not change an integer value.
		var rv= Mathf.Floor(Random.Range(0,5));
		if(rv==0) sn.play(fart0,vol,0);
			else if(rv==1) sn.play(fart1,vol,0);
			else if(rv==2) sn.play(fart2,vol,0);
			else if(rv==3) sn.play(fart3,vol,0);
			else if(rv==4) sn.play(fart4,vol,0);
	}

	public int  getdogcount (){
		scenarios_reuse sr= GetComponent<scenarios_reuse>();
		// Slot 7 is the dog-glance goal. Its count starts at 99999 in phase "1", and the final
		// tally treats 99999 minus this value as the number of glances.
		Hashtable gh= sr.getgoal(7);
		return sr.inter((int)(gh["count"]));
	}

	public void  cleargoalkeepdogcount (){
		scenarios_reuse sr= GetComponent<scenarios_reuse>();
		// The count must be read before cleargoals runs, because afterwards slot 7 is gone and the
		// tally would be lost.
		int rr= getdogcount();
		sr.cleargoals();
		// Rebuilds slot 7 in the same shape as in phase "1", with progress reset to 0 and no goal
		// key.
		sr.addgoal(7,new Hashtable{{"type","glance"},{"gaze","dog"},{"count",rr},{"prog",0}});

	}

	public void  retaindogcount (){
		scenarios_reuse sr= GetComponent<scenarios_reuse>();
		anims an= GetComponent<anims>();
		// dogcount is written to the retainer in cases "20", "30" and "40" just before
		// Application.LoadLevel. Each following scene's start case reads it back here, so the
		// count is carried across scene loads.
		var rr= an.retainer().dogcount;
		sr.addgoal(7,new Hashtable{{"type","glance"},{"gaze","dog"},{"count",rr},{"prog",0}});
	}

	/// <summary>
	/// Handles one phase string per call and only ever calls itself from case "0". Most cases end
	/// by storing the next phase in sr.levelphase, and often by starting a timer whose expiry
	/// arrives as that phase plus "_timeout".
	/// </summary>
	public void  level (string phase){
		scenarios_reuse sr= GetComponent<scenarios_reuse>();
		sndcontrol sn= GetComponent<sndcontrol>();
		anims an= GetComponent<anims>();
		eyesfollowmouse ef= GetComponent<eyesfollowmouse>();
		GameObject g= null;
		switch(phase){
			case "0":
				sr.setlevelnam("parents");
				// Dispatches to the start case of whichever scene is loaded, so the same component
				// serves all four scenes.
				level("start_"+Application.loadedLevelName);
				break;
			case "start_parents":
				// The menu mouth stays "mad" until the closing "41_timeout" case sets it to
				// "happy". The zeroed dogcount is not used for slot 7, since phase "1" sets that
				// count to 99999 itself.
				an.retainer().mainmenumouth= "mad";
				an.retainer().dogcount=0;
				sn.play(bgaud,100,1);
				an.gotoAndPlay(guy_mouth,"basic");
				g= GameObject.Find("GIRL/plate");
				// In each region exactly one of the two plate sprites is shown: the breasts plate
				// only for "jpn", the plain plate otherwise. The same pairing is repeated for MOM
				// and in the later start cases.
				g.GetComponent<SpriteRenderer>().enabled=sr.currentregion=="jpn"?false:true;
				g= GameObject.Find("GIRL/plate breasts");
				g.GetComponent<SpriteRenderer>().enabled=sr.currentregion=="jpn"?true:false;
				an.gotoAndPlay(girl_mouth,"happy");
				ef.npc_botheyes("girl,mom_10_1,mom_10_1");
				g= GameObject.Find("MOM/plate");
				g.GetComponent<SpriteRenderer>().enabled=sr.currentregion=="jpn"?false:true;
				g= GameObject.Find("MOM/plate breasts");
				g.GetComponent<SpriteRenderer>().enabled=sr.currentregion=="jpn"?true:false;
				an.gotoAndPlay(mom_mouth,"happy");
				ef.npc_botheyes("mom,mc_13_1,mc_13_1");
				an.gotoAndPlay(dad_mouth,"basic");
				ef.npc_botheyes("dad,mc_10_1,mc_10_1");
				ef.npc_botheyes("dog,dogright_9_1,dogright_9_1");
				if(sr.currentregion=="aus") StartCoroutine(sr.textbox ("You're meeting her oldies. Don't be a fuckwit.",0,textcolor));
					else StartCoroutine(sr.textbox ("Don't embarrass yourself while meeting her parents.",0,textcolor));
				// No timer is started here, so the move on to case "1" depends on scenarios_reuse
				// acting on the stored phase.
				sr.levelphase="1";
				break;
			case "1":
				sr.cleargoals();
				// Slots 0 to 3 and slot 6 each name a failure case ("fart", "passout", "breasts",
				// "teets", "comparisons") and carry phaseless 1. In this scene they stay
				// registered through the scripted phases until a cleargoalkeepdogcount call in
				// "fart" or "11_goal" removes them.
				sr.addgoal(0,new Hashtable{{"type","antistare"},{"gaze","vision"},{"view",1},{"time",3600},{"otime",3600},{"prog",0},{"goal","fart"},{"phaseless",1}});
				sr.addgoal(1,new Hashtable{{"type","stare"},{"gaze","vision"},{"view",1},{"time",2000},{"otime",2000},{"prog",0},{"goal","passout"},{"phaseless",1},{"action","mad"},{"inaction","basic"}});
				sr.addgoal(2,new Hashtable{{"type","stare"},{"gaze","breasts"},{"time",2500},{"otime",2500},{"prog",0},{"goal","breasts"},{"phaseless",1}});
				sr.addgoal(3,new Hashtable{{"type","stare"},{"gaze","teets"},{"time",2500},{"otime",2500},{"prog",0},{"goal","teets"},{"phaseless",1}});
				sr.addgoal(6,new Hashtable{{"type","glancebetween"},{"gaze","teets,breasts"},{"count",5},{"prog",0},{"goal","comparisons"},{"phaseless",1}});
				// The dog goal has no "goal" key, so it leads to no case here; only its count is
				// read later.
				sr.addgoal(7,new Hashtable{{"type","glance"},{"gaze","dog"},{"count",99999},{"prog",0}});
				an.gotoAndPlay(girl_mouth,"happy");
				an.gotoAndPlay(mom_mouth,"happy talk");
				// Each case from here to "10_timeout" pairs a timer with the next phase number,
				// for example 2000 with "2", which arrives as "2_timeout". This steps the
				// conversation along without player input.
				sr.timeforce(2000,1);
				sr.levelphase="2";
				break;
			case "2_timeout":
				an.gotoAndPlay(girl_mouth,"happy talk");
				ef.npc_botheyes("mom,li_13_200,li_13_200");
				an.gotoAndPlay(mom_mouth,"happy");
				sr.timeforce(1500,1);
				sr.levelphase="3";
				break;
			case "3_timeout":
				an.gotoAndPlay(girl_mouth,"happy");
				an.gotoAndPlay(mom_mouth,"happy talk");
				sr.timeforce(1800,1);
				sr.levelphase="4";
				break;
			case "4_timeout":
				ef.npc_botheyes("mom,dad_13_800,dad_13_800");
				sr.timeforce(1000,1);
				sr.levelphase="5";
				break;
			case "5_timeout":
				an.gotoAndPlay(mom_mouth,"happy");
				ef.npc_botheyes("girl,dad_10_60,dad_10_60");
				an.gotoAndPlay(girl_mouth,"basic");
				ef.npc_botheyes("dad,dadshirt_10_400,dadshirt_10_400");
				sr.timeforce(800,1);
				sr.levelphase="6";
				break;
			case "6_timeout":
				an.gotoAndPlay(girl_mouth,"happy");
				an.gotoAndPlay(dad_mouth,"basic talk");
				sr.timeforce(1000,1);
				sr.levelphase="7";
				break;
			case "7_timeout":
				an.gotoAndPlay(mom_mouth,"basic");
				ef.npc_botheyes("dad,right_10_600,right_10_600");
				sr.timeforce(900,1);
				sr.levelphase="8";
				break;
			case "8_timeout":
				an.gotoAndPlay(girl_mouth,"happy talk");
				ef.npc_botheyes("mom,li_13_200,li_13_200");
				an.gotoAndPlay(dad_mouth,"basic");
				ef.npc_botheyes("dad,li_10_300,li_10_300");
				sr.timeforce(500,1);
				sr.levelphase="9";
				break;
			case "9_timeout":
				ef.npc_botheyes("girl,mc_10_120,mc_10_120");
				an.gotoAndPlay(mom_mouth,"happy");
				ef.npc_botheyes("mom,mc_13_120,mc_13_120");
				ef.npc_botheyes("dad,mc_10_120,mc_10_120");
				sr.timeforce(1000,1);
				sr.levelphase="10";
				break;
			case "10_timeout":
				an.gotoAndPlay(girl_mouth,"happy");
				// Rewrites slot 1 with a 900 window instead of 2000, tightening the passout check.
				// Slots 4 and 5 carry goal "goal", which together with levelphase "11" pairs with
				// case "11_goal".
				sr.addgoal(1,new Hashtable{{"type","stare"},{"gaze","vision"},{"view",1},{"time",900},{"otime",900},{"prog",0},{"goal","passout"},{"phaseless",1},{"action","mad"},{"inaction","basic"}});
				sr.addgoal(4,new Hashtable{{"type","look"},{"gaze","li"},{"time",2000},{"prog",0},{"goal","goal"},{"action","happy talk"}});
				sr.addgoal(5,new Hashtable{{"type","look"},{"gaze","mom"},{"time",2000},{"prog",0},{"goal","goal"},{"action","happy talk"}});
				sr.levelphase="11";
				break;
			case "breasts":
				an.gotoAndPlay(girl_mouth,"basic");
				ef.npc_botheyes("girl,mc_10_120,mc_13_120");
				an.gotoAndPlay(mom_mouth,"mad");
				ef.npc_botheyes("mom,teets_13_200,teets_13_200");
				an.gotoAndPlay(dad_mouth,"mad");
				ef.npc_botheyes("dad,mc_10_70,mc_10_70");
				// Failure cases call clearphase and show a textbox with a second argument of 1 and
				// white text; some also pass a hint string as a fourth argument.
				sr.clearphase();
				if (sr.currentregion=="aus") StartCoroutine (sr.textbox ("Don't crack on your lady in front of her Mum and Dad.",1,Color.white));
					else StartCoroutine (sr.textbox ("Now is not the time to be amorous.",1,Color.white));
				break;
			case "teets":
				an.gotoAndPlay(girl_mouth,"mad talk");
				ef.npc_botheyes("girl,mc_10_70,mc_13_70");
				an.gotoAndPlay(mom_mouth,"mad talk");
				ef.npc_botheyes("mom,mc_13_70,mc_13_70");
				an.gotoAndPlay(dad_mouth,"mad");
				ef.npc_botheyes("dad,mc_10_200,mc_10_200");
				sr.clearphase();
				if (sr.currentregion=="aus") StartCoroutine (sr.textbox ("Quit gawking at your chick's mum's fun bags.",1,Color.white));
					else StartCoroutine (sr.textbox ("Staring at the breasts of your girlfirend's mother on first meeting is inappropriate.",1,Color.white));
				break;
			case "comparisons":
				an.gotoAndPlay(girl_mouth,"mad");
				ef.npc_botheyes("girl,mc_10_120,mc_13_120");
				an.gotoAndPlay(mom_mouth,"happy");
				ef.npc_botheyes("mom,teets_13_200,teets_13_200");
				an.gotoAndPlay(dad_mouth,"mad talk");
				ef.npc_botheyes("dad,mc_10_70,mc_10_70");
				sr.clearphase();
				if (sr.currentregion=="aus") StartCoroutine (sr.textbox ("Her mum is a good indication of where she's heading in .",1,Color.white));
					else StartCoroutine (sr.textbox ("Comparing the breasts of your girlfriend and mother should be kept to a minimum.",1,Color.white));
				break;
			case "passout":
				ef.npc_botheyes("girl,mc_10_1000,mc_10_1000");
				an.gotoAndPlay(girl_mouth,"mad");
				ef.npc_botheyes("mom,mc_13_1000,mc_13_1000");
				an.gotoAndPlay(mom_mouth,"mad");
				ef.npc_botheyes("dad,mc_10_1000,mc_10_1000");
				an.gotoAndPlay(dad_mouth,"mad");
				sr.clearphase();
				if (sr.currentregion=="aus") StartCoroutine (sr.textbox ("Everyone noticed you lookin' like a drongo.",1,Color.white,"Use the secret technique in moderation."));
					else StartCoroutine (sr.textbox ("Everyone noticed you acting strangely.",1,Color.white,"Use the secret technique in moderation."));
				break;
			case "fart":
				// Plays a random clip, then clears every goal except the dog count, so no other
				// failure case fires during the 2500 wait that ends in "19_timeout".
				this.farty();
				an.gotoAndPlay(guy_mouth,"basic");
				ef.npc_botheyes("girl,mc_10_1000,mc_10_1000");
				an.gotoAndPlay(girl_mouth,"mad");
				ef.npc_botheyes("mom,mc_13_1000,mc_13_1000");
				an.gotoAndPlay(mom_mouth,"mad");
				ef.npc_botheyes("dad,mc_10_1000,mc_10_1000");
				an.gotoAndPlay(dad_mouth,"basic");
				ef.npc_botheyes("dog,mc_9_1000,mc_9_1000");
				this.cleargoalkeepdogcount();
				sr.timeforce(2500,1);
				sr.levelphase="19";
				break;
			case "19_timeout":
				sr.clearphase();
				if (sr.currentregion=="aus") StartCoroutine (sr.textbox ("Oi, Don't go droppin' your guts in front of her mum.",1,Color.white,"Use your secret technique to prevent toots."));
					else StartCoroutine (sr.textbox ("Try not to pass gas during this situation.",1,Color.white,"Use your secret technique to prevent toots."));
				break;
			case "11_goal":
				an.gotoAndPlay(guy_mouth,"happy");
				this.cleargoalkeepdogcount();
				// Each success case sets timed to 0 before its closing text.
				sr.timed=0;
				if (sr.currentregion=="aus") StartCoroutine (sr.textbox ("You managed to not shart your dacks, g'donya.",0,textcolor));
					else StartCoroutine (sr.textbox ("You've successfully dodged embarrassment.",0,textcolor));
				sr.levelphase="20";
				break;
			case "20":
				// Saves the remaining dog count before the scene changes; start_parents_dad
				// restores it through retaindogcount.
				an.retainer().dogcount=this.getdogcount();
				Application.LoadLevel("parents_dad");
				break;
			case "start_parents_dad":
				// Adds slot 7 back from the retained count. Goals are not cleared first in this
				// start case.
				retaindogcount();
				an.gotoAndPlay(guy_mouth,"basic");
				an.gotoAndPlay(dad_mouth,"basic");
				ef.npc_botheyes("dad,down_10_1,down_10_1");
				if(sr.currentregion=="aus") StartCoroutine(sr.textbox ("Impress her Father.",0,textcolor));
					else StartCoroutine(sr.textbox ("Make good impressions with her Father.",0,textcolor));
				sr.levelphase="21";
				break;
			case "21":
				// Only starts a 900 timer; the dad reaction follows in "22_timeout".
				sr.timeforce(900,1);
				sr.levelphase="22";
				break;
			case "22_timeout":
				this.farty();
				an.gotoAndPlay(guy_mouth,"mad");
				ef.npc_botheyes("dad,mc_10_1800,mc_10_1800");
				sr.timeforce(1500,1);
				sr.levelphase="23";
				break;
			case "23_timeout":
				cleargoalkeepdogcount();
				// A stare at the dad lasting 1300, with levelphase "24", pairs with case
				// "24_goal".
				sr.addgoal(0,new Hashtable{{"type","stare"},{"gaze","dad"},{"time",1300},{"otime",1300},{"prog",0},{"goal","goal"}});
				sr.levelphase="24";
				break;
			case "24_goal":
				// Clearing removes the dad stare goal so it cannot fire again. Setting levelphase
				// back to "24" makes the 800 timer arrive as "24_timeout".
				cleargoalkeepdogcount();
				this.farty();
				an.gotoAndPlay(dad_mouth,"happy");
				sr.timeforce(800,1);
				sr.levelphase="24";
				break;
			case "24_timeout":
				an.gotoAndPlay(guy_mouth,"happy");
				sr.timeforce(1000,1);
				sr.levelphase="25";
				break;
			case "25_timeout":
				cleargoalkeepdogcount();
				sr.timed=0;
				if (sr.currentregion=="aus") StartCoroutine (sr.textbox ("You're on good terms with her old man.",0,textcolor));
					else StartCoroutine (sr.textbox ("You've befriended her Father.",0,textcolor));
				sr.levelphase="30";
				break;
			case "30":
				an.retainer().dogcount=this.getdogcount();
				Application.LoadLevel("parents_mom");
				break;
			case "start_parents_mom":
				retaindogcount();
				an.gotoAndPlay(guy_mouth,"basic");
				g= GameObject.Find("MOM/plate");
				g.GetComponent<SpriteRenderer>().enabled=sr.currentregion=="jpn"?false:true;
				g= GameObject.Find("MOM/plate breasts");
				g.GetComponent<SpriteRenderer>().enabled=sr.currentregion=="jpn"?true:false;
				an.gotoAndPlay(mom_mouth,"basic");
				ef.npc_botheyes("mom,mc_13_1,mc_13_1");
				ef.npc_botheyes("dog,dog_9_1,dog_9_1");
				if(sr.currentregion=="aus") StartCoroutine(sr.textbox ("Impress her Mum.",0,textcolor));
					else StartCoroutine(sr.textbox ("Make good impressions with her Mother.",0,textcolor));
				sr.levelphase="31";
				break;
			case "31":
				an.gotoAndPlay(mom_mouth,"basic talk");
				ef.npc_botheyes("dog,mom_9_200,mom_9_200");
				this.cleargoalkeepdogcount();
				// The stare at teets in slot 0 names the "teets2" case and is phaseless. The look
				// at mom in slot 1, with levelphase "32", pairs with "32_goal".
				sr.addgoal(0,new Hashtable{{"type","stare"},{"gaze","teets"},{"time",1500},{"otime",1500},{"prog",0},{"goal","teets2"},{"phaseless",1}});
				sr.addgoal(1,new Hashtable{{"type","look"},{"gaze","mom"},{"time",2000},{"prog",0},{"goal","goal"}});
				sr.levelphase="32";
				break;
			case "teets2":
				an.gotoAndPlay(guy_mouth,"basic");
				an.gotoAndPlay(mom_mouth,"basic");
				ef.npc_botheyes("mom,teets_13_140,teets_13_140");
				ef.npc_botheyes("dog,teets_9_200,teets_9_200");
				// An empty table overwrites slot 0, replacing the teets stare goal while the mom
				// reacts. levelphase "teets2" routes the 900 timer to "teets2_timeout".
				sr.addgoal(0,new Hashtable{});
				sr.timeforce(900,1);
				sr.levelphase="teets2";
				break;
			case "teets2_timeout":
				ef.npc_botheyes("mom,mc_13_90,mc_13_90");
				an.gotoAndPlay(mom_mouth,"happy");
				sr.timeforce(500,1);
				// Going back to "32" with a 500 timer lands in "32_timeout", which re-registers
				// both goals.
				sr.levelphase="32";
				break;
			case "32_timeout":
				an.gotoAndPlay(mom_mouth,"basic talk");
				ef.npc_botheyes("dog,mom_9_200,mom_9_200");
				// The teets window drops to 900. levelphase is left at "32", so slot 1 still leads
				// to "32_goal".
				sr.addgoal(0,new Hashtable{{"type","stare"},{"gaze","teets"},{"time",900},{"otime",900},{"prog",0},{"goal","teets2"},{"phaseless",1}});
				sr.addgoal(1,new Hashtable{{"type","look"},{"gaze","mom"},{"time",2000},{"prog",0},{"goal","goal"}});
				break;
			case "32_goal":
				an.gotoAndPlay(mom_mouth,"basic");
				an.gotoAndPlay(guy_mouth,"basic talk");
				ef.npc_botheyes("dog,mc_9_200,mc_9_200");
				// Emptying slot 1 stops the look-at-mom goal from completing again. The teets goal
				// in slot 0 stays until "35_timeout" clears goals.
				sr.addgoal(1,new Hashtable{});
				sr.timeforce(1200,1);
				sr.levelphase="33";
				break;
			case "33_timeout":
				an.gotoAndPlay(mom_mouth,"happy");
				ef.npc_botheyes("mom,dog_13_140,dog_13_140");
				sr.timeforce(1200,1);
				sr.levelphase="34";
				break;
			case "34_timeout":
				sr.addgoal(1,new Hashtable{});
				an.gotoAndPlay(guy_mouth,"basic");
				an.gotoAndPlay(mom_mouth,"happy talk");
				ef.npc_botheyes("dog,mom_9_200,mom_9_200");
				sr.timeforce(1200,1);
				sr.levelphase="35";
				break;
			case "35_timeout":
				this.cleargoalkeepdogcount();
				ef.npc_botheyes("mom,right_13_600,right_13_600");
				sr.timeforce(1200,1);
				sr.levelphase="36";
				break;
			case "36_timeout":
				this.farty();
				ef.npc_botheyes("dog,dog_9_100,dog_9_100");
				an.gotoAndPlay(mom_mouth,"mad");
				ef.npc_botheyes("mom,mc_13_1000,mc_13_1000");
				// A 900 stare at the dog, with levelphase "37", pairs with "37_goal". The 3000
				// timer under the same phase arrives as "37_timeout", the failure text.
				sr.addgoal(0,new Hashtable{{"type","stare"},{"gaze","dog"},{"time",900},{"otime",900},{"prog",0},{"goal","goal"},{"action","happy"},{"inaction","basic"}});
				sr.timeforce(3000,1);
				sr.levelphase="37";
				break;
			case "37_timeout":
				sr.clearphase();
				if (sr.currentregion=="aus") StartCoroutine (sr.textbox ("Her doggo went and blamed a toot on you. 12/10",1,Color.white,"Blame it on the dog."));
					else StartCoroutine (sr.textbox ("The dog did it.",1,Color.white,"Blame it on the dog."));
				break;
			case "37_goal":
				this.cleargoalkeepdogcount();
				an.gotoAndPlay(guy_mouth,"happy");
				ef.npc_botheyes("mom,dog_13_100,dog_13_100");
				// A short 220 timer under phase "38" starts the mom's laugh in "38_timeout".
				sr.timeforce(220,1);
				sr.levelphase="38";
				break;
			case "38_timeout":
				an.gotoAndPlay(mom_mouth,"laugh");
				ef.npc_botheyes("dog,mom_9_200,mom_9_200");
				sr.timeforce(1800,1);
				sr.levelphase="39";
				break;
			case "39_timeout":
				this.cleargoalkeepdogcount();
				sr.timed=0;
				if (sr.currentregion=="aus") StartCoroutine (sr.textbox ("Her Mum thinks you're an alright bloke.",0,textcolor));
					else StartCoroutine (sr.textbox ("You've endeared yourself to her Mother.",0,textcolor));
				sr.levelphase="40";
				break;
			case "40":
				// Saves the count once more before parents_end loads; start_parents_end reads it
				// back.
				an.retainer().dogcount=this.getdogcount();
				Application.LoadLevel("parents_end");
				break;
			case "start_parents_end":
				ef.testingnow=true;
				retaindogcount();
				cleargoalkeepdogcount();
				// A 400 look at the vision target, with levelphase "41", pairs with "41_goal",
				// which awards the "cheese" cheevo. The 2900 timer arrives as "41_timeout" with
				// the final tally.
				sr.addgoal(0,new Hashtable{{"type","look"},{"gaze","vision"},{"view",1},{"time",400},{"prog",0},{"goal","goal"},{"action","happy"},{"inaction","basic"}});
				g= GameObject.Find("GIRL/plate");
				g.GetComponent<SpriteRenderer>().enabled=sr.currentregion=="jpn"?false:true;
				g= GameObject.Find("GIRL/plate breasts");
				g.GetComponent<SpriteRenderer>().enabled=sr.currentregion=="jpn"?true:false;
				an.gotoAndPlay(girl_mouth,"happy");
				ef.npc_botheyes("girl,mc_10_1,mc_10_1");
				g= GameObject.Find("MOM/plate");
				g.GetComponent<SpriteRenderer>().enabled=sr.currentregion=="jpn"?false:true;
				g= GameObject.Find("MOM/plate breasts");
				g.GetComponent<SpriteRenderer>().enabled=sr.currentregion=="jpn"?true:false;
				an.gotoAndPlay(mom_mouth,"happy");
				ef.npc_botheyes("mom,mc_13_1,mc_13_1");
				an.gotoAndPlay(dad_mouth,"happy");
				ef.npc_botheyes("dad,mc_10_1,mc_10_1");
				ef.npc_botheyes("dog,mc_9_1,mc_9_1");
				sr.timeforce(2900,1);
				sr.levelphase="41";
				break;
			case "41_goal":
				cleargoalkeepdogcount();
				ef.npc_botheyes("girl,li_12_300,li_12_300");
				ef.npc_botheyes("mom,mom_15_300,mom_15_300");
				ef.npc_botheyes("dad,dad_12_300,dad_12_300");
				ef.npc_botheyes("dog,dog_11_300,dog_11_300");
				sr.cheevo("cheese");
				break;
			case "41_timeout":
				// For example, a remaining count of 99996 gives doggies 3, which takes the "< 6"
				// branch and reads "3 times". A count untouched since 99999 gives 0, which also
				// takes that branch.
				int doggies= 99999-this.getdogcount();
				sr.clearphase();
				// Exactly 1 gets the singular wording; 2 to 5, and 0, use the "only" plural; 6 to
				// 19 use the plain text; 20 or more use the "reassuring" text.
				if(doggies==1) StartCoroutine (sr.textbox ("Congratulations.\nYou've been welcomed into the family despite the fact you only glanced at the dog only 1 time.",2,textcolor));
					else if(doggies<6) StartCoroutine (sr.textbox ("Congratulations.\nYou've been welcomed into the family despite the fact you only glanced at the dog only "+doggies+" times.",2,textcolor));
					else if(doggies<20) StartCoroutine (sr.textbox ("Congratulations.\nYou've been welcomed into the family and you glanced at the dog "+doggies+" times.",2,textcolor));
					else StartCoroutine (sr.textbox ("Congratulations.\nYou've been warmly welcomed into the family after glancing at the dog a reassuring "+doggies+" times.",2,textcolor));
				// The number of glances is posted to the "dog" leaderboard, and the menu mouth
				// switches to "happy" for later menus.
				sr.leaderboardentry("dog",doggies);
				an.retainer().mainmenumouth= "happy";
				sr.multiprogress(9,"funeral",0,2);
				break;
		}
	}
}
