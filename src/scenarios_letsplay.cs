/*
 * Runs a staring-contest scenario as a phase machine keyed by strings. level(phase) is entered
 * from startclick, or from Update when a sibling scenarios_reuse component has put a phase name in
 * levelphaser. Each phase rearranges scene objects, mouths and eyelids, and registers numbered
 * goals whose "goal" entry names the phase to enter next. Phase "0" sets up an intro where gazing
 * at eyes moves the eyelid scales. Phase "3" starts the contest, where looking away and back
 * drives eyelid animations and endcheck decides failure; a gaze sequence in goal slots 2 and 3
 * leads to "success". The private fields are shared between level and endcheck.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityEngine.UI;

[System.Serializable]
public class scenarios_letsplay : MonoBehaviour
{
	public AudioClip bgaud;
	public Color textcolor;
	public GameObject guy_mouth;
	public GameObject cashier_mouth;
	public GameObject leper_mouth;
	public GameObject cashier;
	public GameObject eyelidL;
	public GameObject eyelidL_line;
	public GameObject eyelidR;
	public GameObject eyelidR_line;
	public GameObject eyelidL_flip;
	public GameObject eyelidL_line_flip;
	public GameObject eyelidR_flip;
	public GameObject eyelidR_line_flip;
	public GameObject startbtn;
	/// <summary>
	/// Holds the timer reading taken when phase "3" starts; "fail" overwrites it with the elapsed
	/// amount, which is split by 60000 and 1000 into minutes and seconds.
	/// </summary>
	private int staretimer;
	/// <summary>
	/// Timer value at which endcheck snaps all lids to 0 and restarts the 3000 closing animation; 0
	/// means nothing is scheduled.
	/// </summary>
	private int finishup;
	/// <summary>
	/// goalx and goaly hold the mouse position captured in lookinside or keepmoving; endcheck
	/// treats an unchanged mouse as the end of the stare.
	/// </summary>
	private float goalx;
	private float goaly;

	public virtual void Update()
	{
		// Polled every frame; the request is cleared only after level returns, so each request set
		// in levelphaser is handled once.
		var reuse = GetComponent<scenarios_reuse>();
		if (reuse.levelphaser != null)
		{
			level(reuse.levelphaser);
			reuse.levelphaser = null;
		}
	}

	public virtual void Start()
	{
		var eyes = GetComponent<eyesfollowmouse>();
		// Both calls pass the same eyelid_white object and only the left lid pair; the right lids
		// are not registered here.
		eyes.seteyelids(eyelidL,GameObject.Find("GUY/eyelidL/eyelid_white"),eyelidL_line);
		eyes.seteyelidsflip(eyelidL_flip,GameObject.Find("GUY/eyelidL/eyelid_white"),eyelidL_line_flip);
	}

	public virtual void startclick()
	{
		var snd = GetComponent<sndcontrol>();
		var btns = GetComponent<buttons>();
		snd.play(btns.snd_buttonpress, 100, 0);
		// Clicking start jumps straight to phase "3", the start of the contest itself.
		level("3");
	}

	public virtual void starthover()
	{
		// The select sound plays only after phase "1" has made the button interactable.
		if (startbtn.GetComponent<Button>().interactable)
		{
			var snd = GetComponent<sndcontrol>();
			var btns = GetComponent<buttons>();
			snd.play(btns.snd_buttonselect, 100, 0);
		}
	}

	public virtual void level(string phase)
	{
		var reuse = GetComponent<scenarios_reuse>();
		var snd = GetComponent<sndcontrol>();
		var anim = GetComponent<anims>();
		var eyes = GetComponent<eyesfollowmouse>();
		float lid;
		string currentPhase = phase;
		// Intro setup: resets all shared fields, hides the cashier and eyeline, shows the start
		// button, points the eye tracker at the four character eyes and sets every lid to 0.
		if (currentPhase == "0")
		{
			reuse.body = "_leper";
			staretimer = 0;
			finishup = 0;
			goalx = 0;
			goaly = 0;
			anim.retainer().mainmenumouth = "mad";
			snd.play(bgaud, 100, 1);
			cashier.SetActive(false);
			startbtn.SetActive(true);
			var obj = GameObject.Find("bg_eyeline");
			obj.GetComponent<SpriteRenderer>().enabled = false;
			eyes.views = new GameObject[]{GameObject.Find("GUY/guy_eyeL"), GameObject.Find("GUY/guy_eyeR"), GameObject.Find("LEPER/leper_eyeL"), GameObject.Find("LEPER/leper_eyeR")};
			eyes.eyelid(eyelidL,eyelidL_line,0);
			eyes.eyelid(eyelidR,eyelidR_line,0);
			eyes.eyelid(eyelidL_flip,eyelidL_line_flip,0);
			eyes.eyelid(eyelidR_flip,eyelidR_line_flip,0);
			anim.gotoAndPlay(leper_mouth,"basic");
			anim.gotoAndPlay(guy_mouth,"basic");
			// Stores "1" as reuse's level phase; branch "1" below is what makes the start button
			// interactable and moves it on to "2".
			reuse.levelphase = "1";
			if (reuse.currentregion == "aus")
			StartCoroutine(reuse.textbox("Use the 1 2 3 keys to earbash ya mob.",0,textcolor,string.Empty));
			else
			StartCoroutine(reuse.textbox("Use the keys 1 2 3 to commentate on gameplay.",0,textcolor,string.Empty));
			reuse.cleargoals();
			// One stare goal per eye in slots 0 to 3; each names the phase that runs when it
			// fires, and those phases call changegoal on the same slot number.
			reuse.addgoal(0, new Hash{{"type", "stare"}, {"gaze", "guy_eyeL"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "guylefteye"}, {"phaseless", 1}});
			reuse.addgoal(1, new Hash{{"type", "stare"}, {"gaze", "guy_eyeR"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "guyrighteye"}, {"phaseless", 1}});
			reuse.addgoal(2, new Hash{{"type", "stare"}, {"gaze", "leper_eyeL"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "leperlefteye"}, {"phaseless", 1}});
			reuse.addgoal(3, new Hash{{"type", "stare"}, {"gaze", "leper_eyeR"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "leperrighteye"}, {"phaseless", 1}});
		}
		else if (currentPhase == "guylefteye")
		{
			// Each entry adds 0.005 until the scale reaches 0.5, so starting from 0 it takes 100
			// entries; the flipped lid gets the negated scale to mirror it.
			lid = eyelidL.transform.localScale.y;
			if (lid >= 0.5f) {} else
			{
				lid = lid + 0.005f;
				eyes.eyelid(eyelidL,eyelidL_line,lid);
				eyes.eyelid(eyelidL_flip,eyelidL_line_flip,-lid);
			}
			reuse.changegoal(0, "time", null, 1);
		}
		else if (currentPhase == "guyrighteye")
		{
			lid = eyelidR.transform.localScale.y;
			if (lid >= 0.5f) {} else
			{
				lid = lid + 0.005f;
				eyes.eyelid(eyelidR,eyelidR_line,lid);
				eyes.eyelid(eyelidR_flip,eyelidR_line_flip,-lid);
			}
			reuse.changegoal(1, "time", null, 1);
		}
		else if (currentPhase == "leperlefteye")
		{
			// The leper's eyes move the same lids back toward 0, so slots 0 and 2 pull eyelidL in
			// opposite directions, as slots 1 and 3 do eyelidR.
			lid = eyelidL.transform.localScale.y;
			if (lid <= 0) {} else
			{
				lid = lid-0.005f;
				eyes.eyelid(eyelidL,eyelidL_line,lid);
				eyes.eyelid(eyelidL_flip,eyelidL_line_flip,-lid);
			}
			reuse.changegoal(2, "time", null, 1);
		}
		else if (currentPhase == "leperrighteye")
		{
			lid = eyelidR.transform.localScale.y;
			if (lid <= 0) {} else
			{
				lid = lid-0.005f;
				eyes.eyelid(eyelidR,eyelidR_line,lid);
				eyes.eyelid(eyelidR_flip,eyelidR_line_flip,-lid);
			}
			reuse.changegoal(3, "time", null, 1);
		}
		else if (currentPhase == "1")
		{
			startbtn.GetComponent<Button>().interactable = true;
			reuse.levelphase = "2";
		}
		else if (currentPhase == "3")
		{
			anim.gotoAndPlay(guy_mouth,"mad");
			cashier.SetActive(true);
			startbtn.SetActive(false);
			var obj = GameObject.Find("bg_eyeline");
			obj.GetComponent<SpriteRenderer>().enabled = true;
			obj = GameObject.Find("CASHIER/plate");
			// Exactly one of the two plate sprites is shown: the "jpn" region gets the second,
			// every other region the first.
			obj.GetComponent<SpriteRenderer>().enabled = (reuse.currentregion == "jpn") ? false : true;
			obj = GameObject.Find("CASHIER/plate breasts");
			obj.GetComponent<SpriteRenderer>().enabled = (reuse.currentregion == "jpn") ? true : false;
			anim.gotoAndPlay(cashier_mouth,"mad");
			eyes.npc_botheyes("cashier,mc_15_1,mc_15_1");
			eyes.eyelid(eyelidL,eyelidL_line,0);
			eyes.eyelid(eyelidR,eyelidR_line,0);
			eyes.eyelid(eyelidL_flip,eyelidL_line_flip,0);
			eyes.eyelid(eyelidR_flip,eyelidR_line_flip,0);
			// All four lids animate "in" over 4000 toward a scale of 0.5; the flipped lids get
			// -0.5 so they mirror the normal ones.
			eyes.eyelidanim(eyelidL,eyelidL_line,"in",4000,0.5f);
			eyes.eyelidanim(eyelidR_flip,eyelidR_line_flip,"in",4000,-0.5f);
			eyes.eyelidanim(eyelidR,eyelidR_line,"in",4000,0.5f);
			eyes.eyelidanim(eyelidL_flip,eyelidL_line_flip,"in",4000,-0.5f);
			// The tracked views switch to the vision object and the five hover objects that the
			// secret sequence stares at.
			eyes.views = new GameObject[]{GameObject.Find("GUY/vision"), GameObject.Find("hover_s"), GameObject.Find("hover_t"), GameObject.Find("hover_ear"), GameObject.Find("hover_o"), GameObject.Find("hover_i")};
			reuse.cleargoals();
			// Slot 0 fires on staring at the npc and enters lookinside; slot 1 fires on looking
			// away and enters lookoutside.
			reuse.addgoal(0, new Hash{{"type", "stare"}, {"gaze", "npc"}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "lookinside"}, {"phaseless", 1}});
			reuse.addgoal(1, new Hash{{"type", "antistare"}, {"gaze", "npc"}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "lookoutside"}, {"phaseless", 1}, {"dontreturn", 1}});
			reuse.addgoal(2, new Hash{{"type", "stare"}, {"gaze", "hover_s"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "secret0"}, {"phaseless", 1}});
			// Captures the contest start time, truncated to int, for the elapsed-time report in
			// "fail".
			staretimer = (int)reuse.getTimer();
			reuse.levelphase = "4";
		}
		else if (currentPhase == "reset")
		{
			// Restores slot 2 to the first step of the secret sequence and empties slot 3.
			reuse.addgoal(2, new Hash{{"type", "stare"}, {"gaze", "hover_s"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "secret0"}, {"phaseless", 1}});
			reuse.addgoal(3, new Hash{});
		}
		else if (currentPhase == "secret0")
		{
			// Each secret step moves slot 2 to the next hover object (s, t, ear, o, i) and sets
			// slot 3 to a "u" or "dr" gaze goal that enters "reset", which restarts the sequence.
			reuse.addgoal(2, new Hash{{"type", "stare"}, {"gaze", "hover_t"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "secret1"}, {"phaseless", 1}});
			reuse.addgoal(3, new Hash{{"type", "stare"}, {"gaze", "u"}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "reset"}, {"phaseless", 1}});
		}
		else if (currentPhase == "secret1")
		{
			reuse.addgoal(2, new Hash{{"type", "stare"}, {"gaze", "hover_ear"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "secret2"}, {"phaseless", 1}});
			reuse.addgoal(3, new Hash{{"type", "stare"}, {"gaze", "dr"}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "reset"}, {"phaseless", 1}});
		}
		else if (currentPhase == "secret2")
		{
			reuse.addgoal(2, new Hash{{"type", "stare"}, {"gaze", "hover_o"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "secret3"}, {"phaseless", 1}});
			reuse.addgoal(3, new Hash{{"type", "stare"}, {"gaze", "u"}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "reset"}, {"phaseless", 1}});
		}
		else if (currentPhase == "secret3")
		{
			reuse.addgoal(2, new Hash{{"type", "stare"}, {"gaze", "hover_i"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "secret4"}, {"phaseless", 1}});
			reuse.addgoal(3, new Hash{{"type", "stare"}, {"gaze", "u"}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "reset"}, {"phaseless", 1}});
		}
		else if (currentPhase == "secret4")
		{
			// The last step needs a stare at vision with time 1000 instead of 1 before "success"
			// is entered.
			reuse.addgoal(2, new Hash{{"type", "stare"}, {"gaze", "vision"}, {"view", 1}, {"time", 1000}, {"otime", 1000}, {"prog", 0}, {"goal", "success"}, {"phaseless", 1}});
			reuse.addgoal(3, new Hash{});
		}
		else if (currentPhase == "endcheck")
		{
			endcheck(true);
		}
		else if (phase == "lookinside")
		{
			reuse.changegoal(0, "goal", "keepmoving", 1);
			reuse.changegoal(1, "goal", "lookoutside", 1);
			reuse.changegoal(1, "time", null, 1);
			reuse.changegoal(0, "time", null, 1);
			if (phase == "keepmoving" && endcheck(false) != 0) {}
			else
			{
				// Captures the current mouse position that endcheck compares against.
				goalx = eyes.getmousexy(true);
				goaly = eyes.getmousexy(false);
				// If the left lid is open at all, the lids animate out to 0 over 420 and finishup
				// is set 400 later; with the timer at 10000, finishup becomes 10400.
				if (eyelidL.transform.localScale.y != 0)
				{
					finishup = (int)(reuse.getTimer() + 400);
					eyes.eyelidanim(eyelidL,eyelidL_line,"out",420,0);
					eyes.eyelidanim(eyelidR_flip,eyelidR_line_flip,"out",420,0);
					eyes.eyelidanim(eyelidR,eyelidR_line,"out",420,0);
					eyes.eyelidanim(eyelidL_flip,eyelidL_line_flip,"out",420,0);
				}
				return;
			}
		}
		else if (currentPhase == "keepmoving")
		{
			reuse.changegoal(0, "time", null, 1);
			// Here endcheck runs; when it returns 1 because the mouse has not moved, nothing else
			// happens, otherwise the position is captured again.
			if (phase == "keepmoving" && endcheck(false) != 0) {}
			else
			{
				goalx = eyes.getmousexy(true);
				goaly = eyes.getmousexy(false);
				if (eyelidL.transform.localScale.y != 0)
				{
					finishup = (int)(reuse.getTimer() + 400);
					eyes.eyelidanim(eyelidL,eyelidL_line,"out",420,0);
					eyes.eyelidanim(eyelidR_flip,eyelidR_line_flip,"out",420,0);
					eyes.eyelidanim(eyelidR,eyelidR_line,"out",420,0);
					eyes.eyelidanim(eyelidL_flip,eyelidL_line_flip,"out",420,0);
				}
				return;
			}
		}
		else if (currentPhase == "lookoutside")
		{
			// Looking away rewires slot 0 back to lookinside and slot 1 to endcheck, so the next
			// time the gaze leaves the npc, endcheck(true) runs.
			reuse.changegoal(0, "goal", "lookinside", 1);
			reuse.changegoal(1, "goal", "endcheck", 1);
			reuse.changegoal(0, "time", null, 1);
			reuse.changegoal(1, "time", null, 1);
		}
		else if (currentPhase == "fail")
		{
			reuse.clearphase();
			staretimer = (int)(reuse.getTimer()-staretimer);
			// staretimer / 60000 is integer division, so Floor does not change it. For example,
			// 75500 gives mins = 1 and secs = floor(15500 / 1000) = 15, which shows as "1m 15s".
			var mins = Mathf.Floor(staretimer/60000);
			var secs = Mathf.Floor((staretimer-(mins*60000))/1000);
			if (reuse.currentregion == "aus")
			StartCoroutine(reuse.textbox("Ya stuffed it.\nOnly lasted "+((mins!=0)?"some "+mins+"m "+secs+"s.":"a poofty "+secs+"s."),1,textcolor,"She's amazing at this. You should give up."));
			else
			StartCoroutine(reuse.textbox("You have failed the staring competition.\nYou lasted a "+((mins!=0)?"mere "+mins+"m "+secs+"s.":"pitiful "+secs+"s."),1,textcolor,"She's amazing at this. You should give up."));
			// The leaderboard gets the same elapsed value that the message reports.
			reuse.leaderboardentry("stare",staretimer);
		}
		else if (currentPhase == "success")
		{
			reuse.clearphase();
			// A happy main menu mouth and the "contest" achievement mark the win.
			anim.retainer().mainmenumouth = "happy";
			StartCoroutine(reuse.textbox("You have miracuously won the unwinnable staring competition!",2,textcolor,string.Empty));
			reuse.cheevo("contest");
		}
	}

	/// <summary>
	/// Checks whether the stare has ended. Returns 1 when called with force true or when the mouse
	/// is still at the recorded goalx/goaly; otherwise returns 0.
	/// </summary>
	public virtual int endcheck(bool force)
	{
		var reuse = GetComponent<scenarios_reuse>();
		var eyes = GetComponent<eyesfollowmouse>();
		reuse.changegoal(1, "time", null, 1);
		// Once the scheduled time in finishup has passed, the lids snap to 0 and restart a slower
		// 3000 closing animation; clearing finishup keeps this from repeating.
		if (finishup != 0 && reuse.getTimer() >= finishup)
		{
			eyes.eyelid(eyelidL,eyelidL_line,0);
			eyes.eyelid(eyelidR,eyelidR_line,0);
			eyes.eyelid(eyelidL_flip,eyelidL_line_flip,0);
			eyes.eyelid(eyelidR_flip,eyelidR_line_flip,0);
			finishup = 0;
			eyes.eyelidanim(eyelidL,eyelidL_line,"in",3000,0.5f);
			eyes.eyelidanim(eyelidR_flip,eyelidR_line_flip,"in",3000,-0.5f);
			eyes.eyelidanim(eyelidR,eyelidR_line,"in",3000,0.5f);
			eyes.eyelidanim(eyelidL_flip,eyelidL_line_flip,"in",3000,-0.5f);
		}
		if (force || (goalx == eyes.getmousexy(true) && goaly == eyes.getmousexy(false)))
		{
			// Failure needs the left lid's scale to equal exactly 0.5, the value the "in"
			// animations target; 1 is returned either way.
			if (eyelidL.transform.localScale.y == 0.5f)
			level("fail");
			return 1;
		}
		return 0;
	}
}
