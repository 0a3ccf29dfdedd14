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
	private int staretimer;
	private int finishup;
	private float goalx;
	private float goaly;

	/// <summary>
	/// Runs a phase queued by scenarios_reuse. Clearing levelphaser afterwards makes each queued
	/// phase run only once.
	/// </summary>
	public virtual void Update()
	{
		var p = GetComponent<scenarios_reuse>();
		if (p.levelphaser != null)
		{
			level(p.levelphaser);
			p.levelphaser = null;
		}
	}

	public virtual void Start()
	{
		var e = GetComponent<eyesfollowmouse>();
		e.seteyelids(eyelidL,GameObject.Find("GUY/eyelidL/eyelid_white"),eyelidL_line);
		e.seteyelidsflip(eyelidL_flip,GameObject.Find("GUY/eyelidL/eyelid_white"),eyelidL_line_flip);
	}

	public virtual void startclick()
	{
		var n = GetComponent<sndcontrol>();
		var b = GetComponent<buttons>();
		n.play(b.snd_buttonpress, 100, 0);
		level("3");
	}

	public virtual void starthover()
	{
		if (startbtn.GetComponent<Button>().interactable)
		{
			var n = GetComponent<sndcontrol>();
			var b = GetComponent<buttons>();
			n.play(b.snd_buttonselect, 100, 0);
		}
	}

	/// <summary>
	/// Drives the scene by phase name. Numbered phases step through setup, and the other names
	/// arrive as goal targets set through addgoal/changegoal.
	/// </summary>
	public virtual void level(string phase)
	{
		var p = GetComponent<scenarios_reuse>();
		var n = GetComponent<sndcontrol>();
		var j = GetComponent<anims>();
		var x = GetComponent<eyesfollowmouse>();
		float z;
		string currentPhase = phase;
		// Setup phase. It resets the timers and the mouse anchor, opens all eyelids and builds
		// four eye-gaze goals at slots 0–3. Each gaze goal names the phase it triggers.
		if (currentPhase == "0")
		{
			p.body = "_leper";
			staretimer = 0;
			finishup = 0;
			goalx = 0;
			goaly = 0;
			j.retainer().mainmenumouth = "mad";
			n.play(bgaud, 100, 1);
			cashier.SetActive(false);
			startbtn.SetActive(true);
			var xa = GameObject.Find("bg_eyeline");
			xa.GetComponent<SpriteRenderer>().enabled = false;
			x.views = new GameObject[]{GameObject.Find("GUY/guy_eyeL"), GameObject.Find("GUY/guy_eyeR"), GameObject.Find("LEPER/leper_eyeL"), GameObject.Find("LEPER/leper_eyeR")};
			x.eyelid(eyelidL,eyelidL_line,0);
			x.eyelid(eyelidR,eyelidR_line,0);
			x.eyelid(eyelidL_flip,eyelidL_line_flip,0);
			x.eyelid(eyelidR_flip,eyelidR_line_flip,0);
			j.gotoAndPlay(leper_mouth,"basic");
			j.gotoAndPlay(guy_mouth,"basic");
			p.levelphase = "1";
			if (p.currentregion == "aus")
			StartCoroutine(p.textbox("Use the 1 2 3 keys to earbash ya mob.",0,textcolor,string.Empty));
			else
			StartCoroutine(p.textbox("Use the keys 1 2 3 to commentate on gameplay.",0,textcolor,string.Empty));
			p.cleargoals();
			p.addgoal(0, new Hash{{"type", "stare"}, {"gaze", "guy_eyeL"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "guylefteye"}, {"phaseless", 1}});
			p.addgoal(1, new Hash{{"type", "stare"}, {"gaze", "guy_eyeR"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "guyrighteye"}, {"phaseless", 1}});
			p.addgoal(2, new Hash{{"type", "stare"}, {"gaze", "leper_eyeL"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "leperlefteye"}, {"phaseless", 1}});
			p.addgoal(3, new Hash{{"type", "stare"}, {"gaze", "leper_eyeR"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "leperrighteye"}, {"phaseless", 1}});
		}
		else if (currentPhase == "guylefteye")
		{
			// Staring at the guy's eye closes that lid by 0.005 per trigger, capped at 0.5. The
			// flipped lid always gets the negated value so both halves stay mirrored.
			z = eyelidL.transform.localScale.y;
			if (z >= 0.5f) {} else
			{
				z = z + 0.005f;
				x.eyelid(eyelidL,eyelidL_line,z);
				x.eyelid(eyelidL_flip,eyelidL_line_flip,-z);
			}
			p.changegoal(0, "time", null, 1);
		}
		else if (currentPhase == "guyrighteye")
		{
			z = eyelidR.transform.localScale.y;
			if (z >= 0.5f) {} else
			{
				z = z + 0.005f;
				x.eyelid(eyelidR,eyelidR_line,z);
				x.eyelid(eyelidR_flip,eyelidR_line_flip,-z);
			}
			p.changegoal(1, "time", null, 1);
		}
		else if (currentPhase == "leperlefteye")
		{
			// Staring at the leper's eye reopens the same lid by 0.005 per trigger, stopping at 0.
			z = eyelidL.transform.localScale.y;
			if (z <= 0) {} else
			{
				z = z-0.005f;
				x.eyelid(eyelidL,eyelidL_line,z);
				x.eyelid(eyelidL_flip,eyelidL_line_flip,-z);
			}
			p.changegoal(2, "time", null, 1);
		}
		else if (currentPhase == "leperrighteye")
		{
			z = eyelidR.transform.localScale.y;
			if (z <= 0) {} else
			{
				z = z-0.005f;
				x.eyelid(eyelidR,eyelidR_line,z);
				x.eyelid(eyelidR_flip,eyelidR_line_flip,-z);
			}
			p.changegoal(3, "time", null, 1);
		}
		else if (currentPhase == "1")
		{
			startbtn.GetComponent<Button>().interactable = true;
			p.levelphase = "2";
		}
		else if (currentPhase == "3")
		{
			j.gotoAndPlay(guy_mouth,"mad");
			cashier.SetActive(true);
			startbtn.SetActive(false);
			var xa = GameObject.Find("bg_eyeline");
			xa.GetComponent<SpriteRenderer>().enabled = true;
			xa = GameObject.Find("CASHIER/plate");
			// Region "jpn" shows the alternate plate sprite and hides the default one. Every other
			// region shows the default.
			xa.GetComponent<SpriteRenderer>().enabled = (p.currentregion == "jpn") ? false : true;
			xa = GameObject.Find("CASHIER/plate breasts");
			xa.GetComponent<SpriteRenderer>().enabled = (p.currentregion == "jpn") ? true : false;
			j.gotoAndPlay(cashier_mouth,"mad");
			x.npc_botheyes("cashier,mc_15_1,mc_15_1");
			x.eyelid(eyelidL,eyelidL_line,0);
			x.eyelid(eyelidR,eyelidR_line,0);
			x.eyelid(eyelidL_flip,eyelidL_line_flip,0);
			x.eyelid(eyelidR_flip,eyelidR_line_flip,0);
			// The lids start closing toward 0.5 over 4000, and the flipped pairs use -0.5 to
			// mirror.
			x.eyelidanim(eyelidL,eyelidL_line,"in",4000,0.5f);
			x.eyelidanim(eyelidR_flip,eyelidR_line_flip,"in",4000,-0.5f);
			x.eyelidanim(eyelidR,eyelidR_line,"in",4000,0.5f);
			x.eyelidanim(eyelidL_flip,eyelidL_line_flip,"in",4000,-0.5f);
			x.views = new GameObject[]{GameObject.Find("GUY/vision"), GameObject.Find("hover_s"), GameObject.Find("hover_t"), GameObject.Find("hover_ear"), GameObject.Find("hover_o"), GameObject.Find("hover_i")};
			p.cleargoals();
			// Slot 0 fires while the player looks at the cashier, and slot 1 fires when they look
			// away. Slot 2 starts the hidden gaze sequence.
			p.addgoal(0, new Hash{{"type", "stare"}, {"gaze", "npc"}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "lookinside"}, {"phaseless", 1}});
			p.addgoal(1, new Hash{{"type", "antistare"}, {"gaze", "npc"}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "lookoutside"}, {"phaseless", 1}, {"dontreturn", 1}});
			p.addgoal(2, new Hash{{"type", "stare"}, {"gaze", "hover_s"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "secret0"}, {"phaseless", 1}});
			// Holds the start time for now. The "fail" phase turns it into the elapsed time.
			staretimer = (int)p.getTimer();
			p.levelphase = "4";
		}
		else if (currentPhase == "reset")
		{
			// A wrong gaze comes back here. Slot 2 restarts the sequence at hover_s and slot 3 is
			// emptied, so no reset goal stays armed.
			p.addgoal(2, new Hash{{"type", "stare"}, {"gaze", "hover_s"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "secret0"}, {"phaseless", 1}});
			p.addgoal(3, new Hash{});
		}
		else if (currentPhase == "secret0")
		{
			// Hidden sequence: hover_s, hover_t, hover_ear, hover_o, hover_i, then vision. At each
			// step slot 3 watches a wrong gaze ("u" or "dr") that leads to "reset".
			p.addgoal(2, new Hash{{"type", "stare"}, {"gaze", "hover_t"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "secret1"}, {"phaseless", 1}});
			p.addgoal(3, new Hash{{"type", "stare"}, {"gaze", "u"}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "reset"}, {"phaseless", 1}});
		}
		else if (currentPhase == "secret1")
		{
			p.addgoal(2, new Hash{{"type", "stare"}, {"gaze", "hover_ear"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "secret2"}, {"phaseless", 1}});
			p.addgoal(3, new Hash{{"type", "stare"}, {"gaze", "dr"}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "reset"}, {"phaseless", 1}});
		}
		else if (currentPhase == "secret2")
		{
			p.addgoal(2, new Hash{{"type", "stare"}, {"gaze", "hover_o"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "secret3"}, {"phaseless", 1}});
			p.addgoal(3, new Hash{{"type", "stare"}, {"gaze", "u"}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "reset"}, {"phaseless", 1}});
		}
		else if (currentPhase == "secret3")
		{
			p.addgoal(2, new Hash{{"type", "stare"}, {"gaze", "hover_i"}, {"view", 1}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "secret4"}, {"phaseless", 1}});
			p.addgoal(3, new Hash{{"type", "stare"}, {"gaze", "u"}, {"time", 1}, {"otime", 1}, {"prog", 0}, {"goal", "reset"}, {"phaseless", 1}});
		}
		else if (currentPhase == "secret4")
		{
			// The last step needs a gaze on vision with a time of 1000 instead of 1. This is the
			// only way to reach "success".
			p.addgoal(2, new Hash{{"type", "stare"}, {"gaze", "vision"}, {"view", 1}, {"time", 1000}, {"otime", 1000}, {"prog", 0}, {"goal", "success"}, {"phaseless", 1}});
			p.addgoal(3, new Hash{});
		}
		else if (currentPhase == "endcheck")
		{
			endcheck(true);
		}
		else if (phase == "lookinside")
		{
			p.changegoal(0, "goal", "keepmoving", 1);
			p.changegoal(1, "goal", "lookoutside", 1);
			p.changegoal(1, "time", null, 1);
			p.changegoal(0, "time", null, 1);
			if (phase == "keepmoving" && endcheck(false) != 0) {}
			else
			{
				// Records the mouse position so endcheck can tell whether the player has moved
				// since this point.
				goalx = x.getmousexy(true);
				goaly = x.getmousexy(false);
				if (eyelidL.transform.localScale.y != 0)
				{
					// If the lids are not fully open, they open over 420 and are marked to close
					// again from about 400 after now.
					finishup = (int)(p.getTimer() + 400);
					x.eyelidanim(eyelidL,eyelidL_line,"out",420,0);
					x.eyelidanim(eyelidR_flip,eyelidR_line_flip,"out",420,0);
					x.eyelidanim(eyelidR,eyelidR_line,"out",420,0);
					x.eyelidanim(eyelidL_flip,eyelidL_line_flip,"out",420,0);
				}
				return;
			}
		}
		else if (currentPhase == "keepmoving")
		{
			p.changegoal(0, "time", null, 1);
			if (phase == "keepmoving" && endcheck(false) != 0) {}
			else
			{
				goalx = x.getmousexy(true);
				goaly = x.getmousexy(false);
				if (eyelidL.transform.localScale.y != 0)
				{
					finishup = (int)(p.getTimer() + 400);
					x.eyelidanim(eyelidL,eyelidL_line,"out",420,0);
					x.eyelidanim(eyelidR_flip,eyelidR_line_flip,"out",420,0);
					x.eyelidanim(eyelidR,eyelidR_line,"out",420,0);
					x.eyelidanim(eyelidL_flip,eyelidL_line_flip,"out",420,0);
				}
				return;
			}
		}
		else if (currentPhase == "lookoutside")
		{
			p.changegoal(0, "goal", "lookinside", 1);
			p.changegoal(1, "goal", "endcheck", 1);
			p.changegoal(0, "time", null, 1);
			p.changegoal(1, "time", null, 1);
		}
		else if (currentPhase == "fail")
		{
			p.clearphase();
			staretimer = (int)(p.getTimer()-staretimer);
			// staretimer / 60000 is integer division, so Floor does not change it. For example,
			// 75500 gives a = 1 and b = floor(15500 / 1000) = 15, which shows as "1m 15s".
			var a = Mathf.Floor(staretimer/60000);
			var b = Mathf.Floor((staretimer-(a*60000))/1000);
			if (p.currentregion == "aus")
			StartCoroutine(p.textbox("Ya stuffed it.\nOnly lasted "+((a!=0)?"some "+a+"m "+b+"s.":"a poofty "+b+"s."),1,textcolor,"She's amazing at this. You should give up."));
			else
			StartCoroutine(p.textbox("You have failed the staring competition.\nYou lasted a "+((a!=0)?"mere "+a+"m "+b+"s.":"pitiful "+b+"s."),1,textcolor,"She's amazing at this. You should give up."));
			// Posts the elapsed time to the "stare" leaderboard.
			p.leaderboardentry("stare",staretimer);
		}
		else if (currentPhase == "success")
		{
			p.clearphase();
			j.retainer().mainmenumouth = "happy";
			StartCoroutine(p.textbox("You have miracuously won the unwinnable staring competition!",2,textcolor,string.Empty));
			p.cheevo("contest");
		}
	}

	/// <summary>
	/// Checks whether the stare has ended. Returns 1 when called with x true or when the mouse is
	/// still at the recorded goalx/goaly; otherwise returns 0.
	/// </summary>
	public virtual int endcheck(bool x)
	{
		var p = GetComponent<scenarios_reuse>();
		var e = GetComponent<eyesfollowmouse>();
		p.changegoal(1, "time", null, 1);
		// After the reopen window ends, the lids snap to 0, finishup is cleared, and a 3000 close
		// toward 0.5 begins. Because finishup is cleared, this runs only once per reopen.
		if (finishup != 0 && p.getTimer() >= finishup)
		{
			e.eyelid(eyelidL,eyelidL_line,0);
			e.eyelid(eyelidR,eyelidR_line,0);
			e.eyelid(eyelidL_flip,eyelidL_line_flip,0);
			e.eyelid(eyelidR_flip,eyelidR_line_flip,0);
			finishup = 0;
			e.eyelidanim(eyelidL,eyelidL_line,"in",3000,0.5f);
			e.eyelidanim(eyelidR_flip,eyelidR_line_flip,"in",3000,-0.5f);
			e.eyelidanim(eyelidR,eyelidR_line,"in",3000,0.5f);
			e.eyelidanim(eyelidL_flip,eyelidL_line_flip,"in",3000,-0.5f);
		}
		// The check is exact float equality, so any mouse movement at all counts as moving.
		if (x || (goalx == e.getmousexy(true) && goaly == e.getmousexy(false)))
		{
			// Fails only once the left lid is exactly at 0.5, meaning it is fully closed. A
			// stationary mouse with partly closed lids still returns 1 without failing.
			if (eyelidL.transform.localScale.y == 0.5f)
			level("fail");
			return 1;
		}
		return 0;
	}
}
