/*
 * Runs a job-interview scene as a chain of string phases. Each frame, Update passes any phase
 * string waiting in levelphaser on the sibling scenarios_reuse component to level, then nulls it
 * so that phase runs only once. Each case in level sets mouth, writing and eye animations,
 * registers gaze goals with addgoal, starts timers with timeforce and writes the next phase number
 * into levelphase. Cases labelled with a number plus _goal or _timeout continue the chain, and the
 * other cases end the scene through clearphase and a textbox. The success path runs 0, 1, 2_goal,
 * 3_timeout to 5_timeout, 6_goal, 7_timeout and 8_timeout.
 */
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class scenarios_interview : MonoBehaviour {
    public AudioClip bgaud;
    /// <summary>
    /// Used by the opening and success textboxes; every failure message uses Color.white instead.
    /// </summary>
    public Color textcolor;
    public GameObject guy_mouth;
    public GameObject boss_mouth;
    public GameObject boss_writing;

    public void Update () {
        scenarios_reuse reuse = GetComponent<scenarios_reuse>();

        // Setting levelphaser back to null right after the call keeps the same phase from running
        // again on the next frame.
        if (reuse.levelphaser != null) { level(reuse.levelphaser); reuse.levelphaser = null; }
    }

    /// <summary>
    /// A phase string that matches no case label falls through the switch and changes nothing.
    /// </summary>
    public void level (string phase ) {
        scenarios_reuse reuse = GetComponent<scenarios_reuse>();
        sndcontrol snd = GetComponent<sndcontrol>();
        anims anim = GetComponent<anims>();

        eyesfollowmouse gaze = GetComponent<eyesfollowmouse>();

        switch (phase) {
            case "0":
                // The menu mouth is set to "mad" here and is only switched to "happy" by the
                // 8_timeout success case.
                anim.retainer().mainmenumouth = "mad";
                snd.play(bgaud, 100, 1);

                gaze.npc_botheyes("boss,,notes_20_1");
                anim.gotoAndPlay(boss_mouth, "basic");
                anim.gotoAndPlay(boss_writing, "boss writing");
                anim.gotoAndPlay(guy_mouth, "basic");
                // Phase 1 is handled under the plain label "1". Later phases are handled under
                // labels that carry a _goal or _timeout suffix.
                reuse.levelphase = "1";

                // Each region check picks between two wordings of the same message. The second
                // textbox argument is 0 here, 1 on failures and 2 on success, and the last
                // argument is a hint string, left empty when there is none.
                if (reuse.currentregion == "aus") StartCoroutine(reuse.textbox( "Convince this bloke to give you a go.", 0, textcolor, string.Empty )); else StartCoroutine(reuse.textbox( "Convince the interviewer to hire you.", 0, textcolor, string.Empty));
            break;

            case "1":
                reuse.cleargoals();
                // The "goal" value of each goal matches a case label. Here it is "goal", which
                // pairs with the 2_goal case that follows phase 2.
                reuse.addgoal(0, new Hash { {"type","stare"}, {"gaze","notes"}, {"time",2200}, {"otime",2200}, {"prog",0}, {"goal","goal"}, {"eye","bosseye"}, {"inverteye",1} });

                reuse.levelphase = "2";
            break;

            case "2_goal":
                anim.gotoAndPlay(boss_mouth, "basic talk");
                anim.gotoAndPlay(boss_writing, "boss not writing");
                gaze.npc_botheyes("boss,,mc_20_80");
                reuse.timeforce(2000, 1);

                reuse.cleargoals();
                // Goals 0 to 4 all carry phaseless 1, and each goal value names a failure case:
                // offensive, unnerving, dumbface or eyecontact. Any of them can end the interview
                // during the timed phases 3 to 8, until 7_timeout clears them.
                reuse.addgoal(0, new Hash { {"type","stare"}, {"gaze","vision"}, {"view",1}, {"time",2400}, {"otime",2400}, {"prog",0}, {"goal","offensive"}, {"phaseless",1} });
                // Slots 1 and 4 both lead to "unnerving". They differ only in the order of the
                // four gaze targets.
                reuse.addgoal(1, new Hash { {"type","glancebetween"}, {"gaze","notes,right,up,mc"}, {"count",6}, {"prog",0}, {"goal","unnerving"}, {"phaseless",1}, {"eye","bosseye"}, {"inverteye",1} });
                reuse.addgoal(2, new Hash { {"type","look"}, {"gaze","mc"}, {"time",3000}, {"prog",0}, {"goal","dumbface"}, {"phaseless",1}, {"eye","bosseye"}, {"inverteye",1} });
                // Slot 3 is reused later. 4_timeout and 6_goal pass an empty Hash for it, and
                // 5_timeout puts a new stare goal there.
                reuse.addgoal(3, new Hash { {"type","antistare"}, {"gaze","npc"}, {"time",2000}, {"otime",2000}, {"prog",0}, {"goal","eyecontact"}, {"phaseless",1} });
                reuse.addgoal(4, new Hash { {"type","glancebetween"}, {"gaze","notes,mc,up,right"}, {"count",6}, {"prog",0}, {"goal","unnerving"}, {"phaseless",1}, {"eye","bosseye"}, {"inverteye",1} });
                
                reuse.levelphase = "3";
            break;

            case "offensive":
                gaze.npc_botheyes("boss,,mc_20_150");
                anim.gotoAndPlay(boss_mouth, "mad");
                anim.gotoAndPlay(guy_mouth, "basic");
                reuse.clearphase();

                if (reuse.currentregion == "aus") StartCoroutine(reuse.textbox("Not smart to be doggin' on the guy. You tryina stay on the dole?", 1, Color.white, string.Empty )); else StartCoroutine(reuse.textbox("The interviewer found your behavior offensive. You won't be getting hired.", 1, Color.white, string.Empty ));
                // This is the only ending in the file that calls cheevo.
                reuse.cheevo("rude");
            break;

            case "unnerving":
                gaze.npc_botheyes("boss,,antimc_20_150");
                anim.gotoAndPlay(boss_mouth, "mad");
                anim.gotoAndPlay(guy_mouth, "basic");
                reuse.clearphase();

                if (reuse.currentregion == "aus") StartCoroutine(reuse.textbox("He didn't like you staring at his wonky eye. Back to being a bludger for you.", 1, Color.white, string.Empty )); else StartCoroutine(reuse.textbox("The interviewer was unnerved by your attention to his eye. You won't be getting hired.", 1, Color.white, string.Empty ));
            break;

            case "dumbface":
                gaze.npc_botheyes("boss,,antimc_20_150");
                anim.gotoAndPlay(boss_mouth, "basic");
                anim.gotoAndPlay(guy_mouth, "basic");
                reuse.clearphase();

                if (reuse.currentregion == "aus") StartCoroutine(reuse.textbox("He nearly chucked it from looking at your dong-nose. Back to Centrelink with ya.", 1, Color.white, "Don't encourage him to focus on your face." )); else StartCoroutine(reuse.textbox("The interviewer was put off by your cucumber-nosed face. You won't be getting hired.", 1, Color.white, "Don't encourage him to focus on your face."));
            break;

            case "eyecontact":
                gaze.npc_botheyes("boss,,mc_20_150");
                anim.gotoAndPlay(boss_mouth, "basic");
                anim.gotoAndPlay(guy_mouth, "basic");
                reuse.clearphase();

                if (reuse.currentregion == "aus") StartCoroutine(reuse.textbox("Ya gotta be confident. Look him in the eye.", 1, Color.white, string.Empty )); else StartCoroutine(reuse.textbox("The interviewer was not impressed. You should maintain eye-contact to exert confidence.", 1, Color.white, string.Empty ));
            break;

            case "3_timeout":
                gaze.npc_botheyes("boss,,mc_20_80");
                anim.gotoAndPlay(boss_mouth, "basic");
                anim.gotoAndPlay(guy_mouth, "happy talk");
                // Each timeforce call is followed by a new levelphase. For example, 5000 here is
                // followed by phase 4, and the matching 4_timeout case comes next.
                reuse.timeforce(5000, 1);
                reuse.levelphase = "4";
            break;

            case "4_timeout":
                anim.gotoAndPlay(boss_writing, "boss writing");
                gaze.npc_botheyes("boss,,notes_20_80");
                anim.gotoAndPlay(boss_mouth, "basic");
                anim.gotoAndPlay(guy_mouth, "happy talk");

                // An empty Hash is passed for slot 3, the slot the antistare eye-contact goal took
                // in 2_goal.
                reuse.addgoal(3, new Hash());
                reuse.timeforce(2000, 1);
                reuse.levelphase = "5";
            break;

            case "5_timeout":
                anim.gotoAndPlay(boss_writing, "boss not writing");
                gaze.npc_botheyes("boss,,notes_20_80");
                anim.gotoAndPlay(boss_mouth, "basic");
                anim.gotoAndPlay(guy_mouth, "basic");

                // This stare-at-notes goal has goal value "goal", which leads to 6_goal. The 4500
                // timer starts alongside it and leads to 6_timeout, the failure ending, for phase
                // 6.
                reuse.addgoal(3, new Hash { {"type","stare"}, {"gaze","notes"}, {"time",2000}, {"otime",2000}, {"prog",0}, {"goal","goal"}, {"eye","bosseye"}, {"inverteye",1} });

                reuse.timeforce(4500, 1);
                reuse.levelphase = "6";
            break;

            case "6_timeout":
                reuse.clearphase(); 
                if (reuse.currentregion == "aus") StartCoroutine(reuse.textbox("The fuckwit went and lost your application. ", 1, Color.white, "Your interviewer might need a little help." )); else  StartCoroutine(reuse.textbox("The interviewer misplaced your application. You won't be getting hired.", 1, Color.white, "Your interviewer might need a little help."));
            break;

            case "6_goal":
                // An empty Hash is passed for slot 3 again, the slot whose stare goal was just
                // met.
                reuse.addgoal(3, new Hash());

                anim.gotoAndPlay(boss_writing, "boss writing");
                gaze.npc_botheyes("boss,,notes_20_80");
                anim.gotoAndPlay(boss_mouth, "basic talk");
                anim.gotoAndPlay(guy_mouth, "happy");

                reuse.timeforce(1500, 1);
                reuse.levelphase = "7";
            break;

            case "7_timeout":
                // Clears every goal, including the phaseless failure goals set in 2_goal, so the
                // final two phases only play out.
                reuse.cleargoals();
                anim.gotoAndPlay(boss_writing, "boss not writing");
                gaze.npc_botheyes("boss,,mc_20_400");
                anim.gotoAndPlay(boss_mouth, "happy");
                anim.gotoAndPlay(guy_mouth, "happy");

                reuse.timeforce(1000, 1);
                reuse.levelphase = "8";
            break;

            case "8_timeout":
                reuse.clearphase();
                 if (reuse.currentregion == "aus") StartCoroutine(reuse.textbox("Better cancel your payments, you've been hired to Grey Offices.", 2, textcolor, string.Empty )); else StartCoroutine(reuse.textbox("Congratulations.\nYou've been hired to work for Grey Offices.", 2, textcolor, string.Empty ));


                anim.retainer().mainmenumouth = "happy";
                // The body value and saveprogress(8) are written only on this success path.
                reuse.body = "_business";
                reuse.saveprogress(8);
            break;
        }
    }
}
