/*
 * Runs the supermarket-checkout scenario as a phase-driven state machine. Update polls
 * scenarios_reuse.levelphaser each frame and hands any pending phase name to level, which sets up
 * cashier visuals, schedules timed phases with timeforce and arms stare goals through addgoal.
 * While the cashier works through the timed phases "2_timeout" to "5_timeout", the eyelids keep
 * closing. The player holds them open by staring at each eye in turn, and a "checkfail" goal ends
 * the scene early once both lids reach scale 1. On success the scene loads "baby_bed".
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class scenarios_baby : MonoBehaviour
{
    public AudioClip bgaud;
    public Color textcolor;

    public GameObject guy_mouth;
    public GameObject cashier_mouth;

    public GameObject eyelidL;
    public GameObject eyelidL_line;

    public GameObject eyelidR;
    public GameObject eyelidR_line;

    public AudioClip snd_register;

    /// <summary>
    /// Once true, level reads the lid-closing speed from goal slot 4 instead of the default 64, so
    /// it must stay false until phase "1" has stored that slot.
    /// </summary>
    bool cangetlid;
    /// <summary>
    /// canget1 and canget2 record whether the left and right "slow" stare goals are armed; each
    /// slow handler re-arms the other eye only when that eye's flag is false, which forces the
    /// player to alternate eyes.
    /// </summary>
    bool canget1;
    bool canget2;  
  
    public void Update()
    {
        // The phase is consumed by nulling levelphaser after level returns, so each request runs
        // exactly once even though Update fires every frame.
        scenarios_reuse script_scenario_reuse = GetComponent<scenarios_reuse>();
        if (script_scenario_reuse.levelphaser != null)
        {
            level(script_scenario_reuse.levelphaser);
            script_scenario_reuse.levelphaser = null;
        }
    }

    /// <summary>
    /// Shows exactly one of the three register sprites, e.g. frame 2 enables register_0002 and
    /// hides the other two; any other value hides all three.
    /// </summary>
    public void registeron(int frame)
    {
        GameObject part = null;
        part = GameObject.Find("register/register_0001");
        part.GetComponent<SpriteRenderer>().enabled = frame == 1 ? true : false;
        part = GameObject.Find("register/register_0002");
        part.GetComponent<SpriteRenderer>().enabled = frame == 2 ? true : false;
	
        part = GameObject.Find("register/register_0003");
        part.GetComponent<SpriteRenderer>().enabled = frame == 3 ? true : false;

    }

    public void Start()
    {
        eyesfollowmouse script_eyes = GetComponent<eyesfollowmouse>();
        script_eyes.seteyelids(eyelidL, GameObject.Find("GUY/eyelidL/eyelid_white"), eyelidL_line);
        script_eyes.eyelid(eyelidL, eyelidL_line, 0);
        script_eyes.eyelid(eyelidR, eyelidR_line, 0);
    }

    public void level(string phase)
    {
        scenarios_reuse script_scenario_reuse = GetComponent<scenarios_reuse>();
        sndcontrol script_sfx = GetComponent<sndcontrol>();
        anims script_anims = GetComponent<anims>();
        eyesfollowmouse script_eyes = GetComponent<eyesfollowmouse>();
        GameObject plate = null;
        // The speed scales how long a lid takes to close fully; before phase "1" has run this is
        // 64.
        var eyespd = cangetlid ? script_scenario_reuse.getgoalint( 4 , "spd" ) : 64;
        switch (phase)
        {
            case "0":
                script_anims.retainer().mainmenumouth = "mad";
                script_sfx.play(bgaud, 100, 0);
                registeron(1);
                script_eyes.npc_botheyes("cashier,mc_15_1,mc_15_1");
                plate = GameObject.Find("CASHIER/plate");
                // The two plate sprites are mutually exclusive, with region "jpn" showing the
                // alternate one.
                plate.GetComponent<SpriteRenderer>().enabled = script_scenario_reuse.currentregion == "jpn" ? false : true;
                plate = GameObject.Find("CASHIER/plate breasts");
                plate.GetComponent<SpriteRenderer>().enabled = script_scenario_reuse.currentregion == "jpn" ? true : false;
                script_anims.gotoAndPlay(cashier_mouth, "basic");
                script_eyes.eyelid(eyelidL, eyelidL_line, 0.2f); 
                script_eyes.eyelid(eyelidR, eyelidR_line, 0.2f);
                script_anims.gotoAndPlay(guy_mouth, "basic");
                script_scenario_reuse.levelphase = "1";
                if (script_scenario_reuse.currentregion == "aus")
                {
                    StartCoroutine(script_scenario_reuse.textbox("Oi, go to woolies and pick up some nappies for the nipper!", 0, textcolor, string.Empty)); //told to find diapers for baby
                }
                else
                {
                    StartCoroutine(script_scenario_reuse.textbox("Purchase the diapers.", 0, textcolor, string.Empty));
                }
        break;
        case "1":
                // cangetlid is still false here, so eyespd is 64 and both lids close towards scale
                // 1 over 80 * 64 = 5120.
                script_eyes.eyelidanim(eyelidL, eyelidL_line, "in", 80 * eyespd, 1);
                script_eyes.eyelidanim(eyelidR, eyelidR_line, "in", 80 * eyespd, 1);
			
                script_scenario_reuse.cleargoals();
                canget1 = true;
                canget2 = true;
                // Goal 0 re-arms itself in "speedup" every time it fires, so steady staring keeps
                // shortening the lids' closing time.
                script_scenario_reuse.addgoal(0, new Hash {{"type", "stare"}, {"gaze", "vision"}, {"view", 1}, {"time", 25}, {"otime", 25}, {"prog", 0}, {"goal", "speedup"}, {"phaseless", 1}});
                script_scenario_reuse.addgoal(1, new Hash {{"type", "stare"}, {"gaze", "left"}, {"time", 800}, {"otime", 800}, {"prog", 0}, {"goal", "slowleft"}, {"phaseless", 1}, {"eye", "eyeL"}});
                script_scenario_reuse.addgoal(2, new Hash {{"type", "stare"}, {"gaze", "right"}, {"time", 800}, {"otime", 800}, {"prog", 0}, {"goal", "slowright"}, {"phaseless", 1}, {"eye", "eyeR"}});
                // Goal 3 is the sleep check: it fires "checkfail", which only ends the scene when
                // both lids are at scale 1.
                script_scenario_reuse.addgoal(3, new Hash {{"type", "stare"}, {"gaze", "else"}, {"time", 60}, {"otime", 60}, {"prog", 0}, {"goal", "checkfail"}, {"phaseless", 1}});
                // Slot 4 is not a real goal; it only stores the shared speed value that later
                // phases read through getgoalint and lower in "speedup".
                script_scenario_reuse.addgoal(4, new Hash {{"spd", eyespd}});
                cangetlid = true;
                script_scenario_reuse.levelphase = "2";
                script_scenario_reuse.timeforce(3000, 1);
        break;
        case "checkfail":
                if (eyelidL.transform.localScale.y != 1 || eyelidR.transform.localScale.y != 1) //ono on closed lids
                {
                    // At least one lid is still open, so the check is re-armed with a fresh 60
                    // countdown.
                    script_scenario_reuse.addgoal(3, new Hash {{"type", "stare"}, {"gaze", "else"}, {"time", 60}, {"otime", 60}, {"prog", 0}, {"goal", "checkfail"}, {"phaseless", 1}});
                }
                else
                {
                    script_scenario_reuse.clearphase();
                    // Clearing cangetlid makes eyespd fall back to 64 for any late phase call
                    // after the failure.
                    cangetlid = false;
                    if (script_scenario_reuse.currentregion == "aus")
                    {
                        StartCoroutine(script_scenario_reuse.textbox("You right mate? Sorry if you're bushed but this isn't the place to crash.", 1, Color.white, "This inconveniences the cashier and anyone behind you.")); //told off for falling asleep
                    }
                    else
                    {
                        StartCoroutine(script_scenario_reuse.textbox("It's impolite to falling asleep during checkout.", 1, Color.white, "This inconveniences the cashier and anyone behind you.")); //told off for falling asleep
                    }
                }
        break;
        case "slowleft":
                // A fully closed left lid can no longer be slowed, so its goal slot is emptied and
                // the flag cleared.
                if (eyelidL.transform.localScale.y == 1)
                {
                    script_scenario_reuse.addgoal(1, new Hash {});
                    canget1 = false;
                }
                else
                {
                    // Opens the lid by 0.08 from its current scale; e.g. 0.7 animates back to 0.62
                    // over 800.
                    script_eyes.eyelidanim(eyelidL, eyelidL_line, "out", 800, eyelidL.transform.localScale.y - 0.08f);
                    // Replaces the stare goal with a timed look goal that restarts the closing in
                    // "resumeleft".
                    script_scenario_reuse.addgoal(1, new Hash {{"type", "look"}, {"gaze", "and"}, {"time", 900}, {"prog", 0}, {"goal", "resumeleft"}, {"phaseless", 1}});
                    if (!canget2)
                    {
                        canget2 = true;
                        script_scenario_reuse.addgoal(2, new Hash {{"type", "stare"}, {"gaze", "right"}, {"time", 800}, {"otime", 800}, {"prog", 0}, {"goal", "slowright"}, {"phaseless", 1}, {"eye", "eyeR"}});
                    }
                }
        break;
        case "resumeleft":
                // Closing time is proportional to how far the lid still has to travel, e.g. scale
                // 0.5 with speed 64 gives (100 - 50) * 64 = 3200; an already shut lid gets 1000
                // added.
                script_eyes.eyelidanim(eyelidL, eyelidL_line, "in", (int) ((100 - eyelidL.transform.localScale.y * 100) * eyespd + (eyelidL.transform.localScale.y == 1 ? 1000 : 0)), 1);  //resume from wherever lid currently is
                script_scenario_reuse.addgoal(1, new Hash {});
                // With canget1 false, the left slow goal is only re-armed by a later "slowright",
                // so the player must switch to the right eye.
                canget1 = false;
        break;
        case "slowright":
                if (eyelidR.transform.localScale.y == 1)
                {
                    script_scenario_reuse.addgoal(2, new Hash {});
                    canget2 = false;
                }
                else
                {
                    script_eyes.eyelidanim(eyelidR, eyelidR_line, "out", 800, eyelidR.transform.localScale.y - 0.08f);
                    script_scenario_reuse.addgoal(2, new Hash {{"type", "look"}, {"gaze", "and"}, {"time", 900}, {"prog", 0}, {"goal", "resumeright"}, {"phaseless", 1}});
                    if (!canget1)
                    {
                        canget1 = true;
                        script_scenario_reuse.addgoal(1, new Hash {{"type", "stare"}, {"gaze", "left"}, {"time", 800}, {"otime", 800}, {"prog", 0}, {"goal", "slowleft"}, {"phaseless", 1}, {"eye", "eyeL"}});
                    }
                }
        break;
        case "resumeright":
                script_scenario_reuse.addgoal(2, new Hash {});
                canget2 = false;
                script_eyes.eyelidanim(eyelidR, eyelidR_line, "in", (int) ((100 - eyelidR.transform.localScale.y * 100) * eyespd + (eyelidR.transform.localScale.y == 1 ? 1000 : 0)), 1);  //resume from wherever lid currently is
        break;
        case "speedup":
                // Speeding up stops for good once either lid is shut, by emptying goal 0 instead
                // of re-arming it.
                if (eyelidL.transform.localScale.y == 1 || eyelidR.transform.localScale.y == 1)
                {
                    script_scenario_reuse.addgoal(0, new Hash {});
                }
                else
                {
                    // Lowers the stored speed by 2 and floors it at 0, e.g. 64 becomes 62, so
                    // later resumes close the lids faster.
                    script_scenario_reuse.changegoal(4, "spd", null, script_scenario_reuse.getgoalint( 4 , "spd" ) - 2 <= 0 ? 0 : script_scenario_reuse.getgoalint( 4 , "spd" ) - 2);
                    script_eyes.eyelidintedit(eyelidL, "timeend", -0.15f);
                    script_eyes.eyelidintedit(eyelidR, "timeend", -0.15f);
                    script_scenario_reuse.addgoal(0, new Hash {{"type", "stare"}, {"gaze", "vision"}, {"view", 1}, {"time", 25}, {"otime", 25}, {"prog", 0}, {"goal", "speedup"}, {"phaseless", 1}});
                }
        break;
        // Each timeout sets levelphase to the next number just before calling timeforce, matching
        // the next "_timeout" case name; the cashier's gaze and the register frames advance as
        // checkout proceeds.
        case "2_timeout":
                script_eyes.npc_botheyes("cashier,pos1_15_120,pos1_15_120");
                script_scenario_reuse.timeforce(2000, 1);
                script_scenario_reuse.levelphase = "3";
        break;
        case "3_timeout":
                script_eyes.npc_botheyes("cashier,pos2_15_120,pos2_15_120");
                registeron(2);
                script_scenario_reuse.timeforce(4500, 1);
                script_scenario_reuse.levelphase = "4";
        break;
        case "4_timeout":
                script_eyes.npc_botheyes("cashier,mc_15_120,mc_15_120");
                script_sfx.play(snd_register, 100, 0);
                registeron(3);
                script_scenario_reuse.timeforce(2500, 1);
                script_scenario_reuse.levelphase = "5";
        break;
        case "5_timeout":
                script_scenario_reuse.cleargoals();
                // The stare goals are gone, so the lid speed is no longer read from slot 4.
                cangetlid = false;
                if (script_scenario_reuse.currentregion == "aus")
                {
                    StartCoroutine(script_scenario_reuse.textbox("You fetched some nappies, g'donya.", 0, textcolor, string.Empty));
                }
                else
                {
                    StartCoroutine(script_scenario_reuse.textbox("You've successfully purchased the diapers.", 0, textcolor, string.Empty));
                }
                script_scenario_reuse.levelphase = "6";
        break;
        case "6":
                // Phase "6" leaves checkout and loads the baby scene that scenarios_babybed
                // drives.
                UnityEngine.Application.LoadLevel("baby_bed");
        break;
        }
    }
}
