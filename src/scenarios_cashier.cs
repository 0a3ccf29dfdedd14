/*
 * Runs a cashier scene as a phase machine keyed by strings. Update polls the shared
 * scenarios_reuse component for a requested phase in levelphaser, runs level with it and then
 * clears the request. For each phase, level sets the register sprites, eye targets, mouth
 * animations and sounds, then writes the next levelphase and registers gaze goals through addgoal
 * with a timer from timeforce. The case labels pair a phase number with names that match the
 * "goal" values in those hashes, and add the phaseless outcomes "thief" and "weirdo". Most
 * dialogue has an "aus" variant chosen by currentregion.
 */
using UnityEngine;
using Boo.Lang;

#pragma warning disable 219, 618


using System;

[Serializable]
public class scenarios_cashier : MonoBehaviour {

	public AudioClip bgaud;
	public AudioClip snd_register;

	public GameObject guy_mouth;
	public GameObject cashier_mouth;
	
	public Color textcolor;
	
	/// <summary>
	/// Clearing levelphaser after the call means each request runs level once, and running it again
	/// needs a new assignment.
	/// </summary>
	public virtual void Update() {
		var baseobj = GetComponent<scenarios_reuse>();
		if (baseobj.levelphaser != null) {
			level(baseobj.levelphaser);
			baseobj.levelphaser = null;
		}
	}
	
	/// <summary>
	/// Shows only the register sprite whose number equals frame and hides the other two, so a frame
	/// outside 1 to 3 hides all three.
	/// </summary>
	public virtual void registeron(int frame) {
		GameObject obj = null;
		
		obj = GameObject.Find("register/register_0001");
		obj.GetComponent<SpriteRenderer>().enabled = (frame != 1) ? false : true;
		
		obj = GameObject.Find("register/register_0002");
		obj.GetComponent<SpriteRenderer>().enabled = (frame != 2) ? false : true;
		
		obj = GameObject.Find("register/register_0003");
		obj.GetComponent<SpriteRenderer>().enabled = (frame != 3) ? false : true;
	}

	public virtual void level(string phase) {
		var baseobj = GetComponent<scenarios_reuse>();
		var audioobj = GetComponent<sndcontrol>();
		var animobj = GetComponent<anims>();
		var eyeobj = GetComponent<eyesfollowmouse>();
		GameObject obj = null;

		switch (phase) {
		
		// Setup phase: it writes levelphase "1" itself, so the next request can move straight on
		// to registering goals.
		case "0":
				animobj.retainer().mainmenumouth = "mad";

				audioobj.play(bgaud,100,0);
				registeron(1);
				obj = GameObject.Find("CASHIER/plate");
				// The two plate sprites are set opposite each other, so exactly one is visible:
				// "plate breasts" in the "jpn" region and "plate" everywhere else.
				obj.GetComponent<SpriteRenderer>().enabled = (baseobj.currentregion == "jpn") ? false : true;
				obj = GameObject.Find("CASHIER/plate breasts");
				obj.GetComponent<SpriteRenderer>().enabled = (baseobj.currentregion == "jpn") ? true : false;
				
				eyeobj.npc_botheyes("cashier,mc_15_1,mc_15_1");
				animobj.gotoAndPlay(cashier_mouth,"basic");
				animobj.gotoAndPlay(guy_mouth,"basic");
				
				baseobj.levelphase = "1";
		
				if (baseobj.currentregion == "aus")
					StartCoroutine(baseobj.textbox("Oi mate, can ya rock up to coles, fetch me a prawn noodle and a scratchie? Ta.",0,textcolor,string.Empty));
				else
					StartCoroutine(baseobj.textbox("Use your gaze to socially interact with the cashier.",0,textcolor,string.Empty));
										
				break;
				
		case "1":
				animobj.gotoAndPlay(cashier_mouth,"basic talk");
	
				baseobj.timeforce(5000,0);
				baseobj.cleargoals();
			
				// Slot 0 moves the scene forward as "goal", while slots 1 and 2 carry the
				// phaseless flag and end in the "thief" and "weirdo" cases.
				baseobj.addgoal(0,new Hash { {"type","look"}, {"gaze","npc"}, {"time",1200}, {"action","basic talk"}, {"inaction","basic"}, {"prog",0}, {"goal","goal"} });
				baseobj.addgoal(1,new Hash { {"type","glancebetween"}, {"gaze","right,left"}, {"count",5}, {"prog",0}, {"goal","thief"} , {"phaseless",1} });
				baseobj.addgoal(2,new Hash { {"type","stare"}, {"gaze","vision"}, {"view",1}, {"time",3000}, {"otime",3000}, {"prog",0}, {"goal","weirdo"} , {"phaseless",1} });
				
				baseobj.levelphase = "2";
		
				break;
		
		case "2_timeout":
				// Ending phases call clearphase and pass 1 to textbox, where success passes 2 and
				// setup passes 0.
				baseobj.clearphase();
				
				if (baseobj.currentregion == "aus")
					StartCoroutine(baseobj.textbox("What are you, a mute?",1,Color.white,string.Empty));
				else
					StartCoroutine(baseobj.textbox("You must look at people when they speak to you.",1,Color.white,string.Empty));
				break;
				
		
		case "2_goal":
				audioobj.play(snd_register,100,0);
				registeron(2);

				eyeobj.npc_botheyes("cashier,pos1_15_120,pos1_15_120");
				animobj.gotoAndPlay(cashier_mouth,"basic");
				animobj.gotoAndPlay(guy_mouth,"basic");
		
				baseobj.levelphase = "3";
				baseobj.timeforce(5000,0);
				// Only slot 0 is replaced and nothing calls cleargoals, so slots 1 and 2 from
				// phase 1 are not removed here. Staring leads to "3_creep", and running out the
				// timer leads to "3_timeout", which moves the scene on.
				baseobj.addgoal(0,new Hash { {"type","stare"}, {"gaze","npc"}, {"time",4000}, {"otime",3000}, {"prog",0}, {"goal","creep"}, {"reaction","cashier,pos1_17_120,pos1_17_120"}, {"unreaction","cashier,pos2_15_120,pos2_15_120"} });
				
				break;
		
		case "3_timeout":
				audioobj.play(snd_register,100,0);
				registeron(3);

				eyeobj.npc_botheyes("cashier,mc_15_120,mc_15_120");
				animobj.gotoAndPlay(cashier_mouth,"happy talk");
				animobj.gotoAndPlay(guy_mouth,"basic");

				baseobj.levelphase = "4";
				baseobj.timeforce(5000,0);

				// The thief goal in slot 1 now needs only one glance to the right, where phase 1
				// needed five glances between the two sides.
				baseobj.addgoal(0,new Hash { {"type","look"}, {"gaze","npc"}, {"time",2000}, {"action","happy talk"}, {"inaction","basic"}, {"prog",0}, {"goal","goal"} });
				baseobj.addgoal(1,new Hash { {"type","glance"}, {"gaze","right"}, {"count",1}, {"prog",0}, {"goal","thief"} , {"phaseless",1} });
				
				break;

		case "3_creep":
				baseobj.clearphase();
				if (baseobj.currentregion == "aus")
					StartCoroutine(baseobj.textbox("You're gonna burrow a hole in her head staring like that.",1,Color.white,string.Empty));
				else
					StartCoroutine(baseobj.textbox("Don't stare, it's impolite.",1,Color.white,string.Empty));
		
				break;
		
		case "4_goal":
				// Success ending, which keeps register frame 3 and sets both mouths to "happy".
				animobj.retainer().mainmenumouth = "happy";

				audioobj.play(snd_register,100,0);
				registeron(3);

				eyeobj.npc_botheyes("cashier,mc_15_120,mc_15_120");
				animobj.gotoAndPlay(cashier_mouth,"happy");
				animobj.gotoAndPlay(guy_mouth,"happy");

				baseobj.clearphase();
				if (baseobj.currentregion == "aus")
					StartCoroutine(baseobj.textbox("Shit, nothing on the scratchie. I'll have to pay you back some other time.",2,textcolor,string.Empty));
				else
					StartCoroutine(baseobj.textbox("Congratulations.\nYou've socially interacted with your cashier successfully.",2,textcolor,string.Empty));
				break;
		
		case "4_timeout":
				baseobj.clearphase();

				if (baseobj.currentregion == "aus")
					StartCoroutine(baseobj.textbox("Why ya actin' deaf on the cashier chick?",1,Color.white,string.Empty));
				else
					StartCoroutine(baseobj.textbox("Not looking at people speaking to you is impolite.",1,Color.white,string.Empty));
				break;
		
		case "thief": //phaseless
				
				// Awards the "thief" achievement before the phase is cleared.
				baseobj.cheevo("thief");
				
				baseobj.clearphase();
				if (baseobj.currentregion == "aus")
					StartCoroutine(baseobj.textbox("Why you looking shifty? You pocket a freddo or something?",1,Color.white,string.Empty));
				else
					StartCoroutine(baseobj.textbox("You're behaving as if you've stolen something.",1,Color.white,string.Empty));
				break;
		
		case "weirdo":
				
				baseobj.clearphase();
				// Random.Range with int arguments excludes the upper bound, so floorrand is 0 or 1
				// and each line is picked about half the time.
				var floorrand = Mathf.Floor(UnityEngine.Random.Range(0,2));
				if (baseobj.currentregion == "aus")
					StartCoroutine(baseobj.textbox((floorrand == 0) ? "You right, mate?" : "You look bloody troppo, mate.",1,Color.white,string.Empty));
				else
					StartCoroutine(baseobj.textbox((floorrand == 0) ? "You are making those around you uncomfortable." : "You are behaving strangely.",1,Color.white,string.Empty));
				break;
		
		
		case "cull":
				// Destroys the whole game object that holds this component, not only this script.
				Destroy(this.gameObject);
				break;
		
		}
		
		

	}
	
}
