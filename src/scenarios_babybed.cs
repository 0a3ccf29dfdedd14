/*
 * Runs the baby-at-bedside scenario and turns the player's gaze over a fixed window into a scored
 * ending. level arms stare goals that move two shared values in eyesfollowmouse. Staring changes
 * eyespd[2], which also sets how open the lids are, and eyesmax[2], with a toggling goal pair that
 * makes the baby talk or stop. When the 16000 timed phase "8_timeout" arrives, the remaining time
 * on two look goals becomes two percentages. These pick one of nine endings and set the values
 * that retainer hands on to the main menu.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class scenarios_babybed : MonoBehaviour
{
    public AudioClip bgaud;
    public Color textcolor;

    public GameObject guy_mouth;
    public GameObject baby_mouth;

    public GameObject eyelidL;
    public GameObject eyelidL_line;

    public GameObject eyelidR;
    public GameObject eyelidR_line;

    /// <summary>
    /// Bounds and step for eyesmax[2]; each distance goal that fires moves it by eyedisttransfer
    /// unless it is already at or past the bound.
    /// </summary>
    public float eyedistmin;
    public float eyedistmax;
    public float eyedisttransfer;

    /// <summary>
    /// Bounds and step for eyespd[2]; its position between them also maps to lid openness from 0 to
    /// 0.5.
    /// </summary>
    public float eyespdmin;
    public float eyespdmax;
    public float eyespdtransfer;

    bool cangetlid;
    bool canget1;
    bool canget2;

    public void Update()
    {
        scenarios_reuse script_scenario_reuse = GetComponent<scenarios_reuse>();
        if (script_scenario_reuse.levelphaser != null)
        {
            level(script_scenario_reuse.levelphaser);
            script_scenario_reuse.levelphaser = null;
        }
    }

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
        script_eyes.seteyelids(eyelidL, GameObject.Find("BABY/eyelidL/eyelid_white"), eyelidL_line);
        // Maps the current speed into 0 to 0.5; e.g. a speed midway between eyespdmin and
        // eyespdmax gives 0.5 * 50 / 100 = 0.25.
        var setter = (script_eyes.eyespd[2] - eyespdmin) / (eyespdmax - eyespdmin) * 50 / 100f;
        script_eyes.eyelid(eyelidL, eyelidL_line, setter);
        script_eyes.eyelid(eyelidR, eyelidR_line, setter);
    }

    public void level(string phase)
    {
        scenarios_reuse script_scenario_reuse = GetComponent<scenarios_reuse>();
        sndcontrol script_sfx = GetComponent<sndcontrol>();
        anims script_anims = GetComponent<anims>();
        eyesfollowmouse script_eyes = GetComponent<eyesfollowmouse>();
        Hashtable tempvar = null;
        float a = 0;
        switch (phase)
        {
            case "0":
                script_sfx.play(bgaud, 100, 1);
                script_anims.gotoAndPlay(guy_mouth, "basic");
                if (script_scenario_reuse.currentregion == "aus")
                {
                    StartCoroutine(script_scenario_reuse.textbox("Be a father to your bub.", 0, textcolor, string.Empty));
                }
                else
                {
                    StartCoroutine(script_scenario_reuse.textbox("Be a father.", 0, textcolor, string.Empty));
                }
                script_scenario_reuse.levelphase = "7";
        break;
        case "7":
                script_scenario_reuse.cleargoals();
                // Goals 0 and 1 reset their own time to 100 in their handler instead of being
                // re-added, so continued staring keeps firing them.
                script_scenario_reuse.addgoal(0, new Hash {{"type", "stare"}, {"gaze", "vision"}, {"view", 1}, {"time", 100}, {"otime", 100}, {"prog", 0}, {"goal", "babyspeedfast"}, {"phaseless", 1}, {"action", "happy2"}, {"inaction", "basic"}});
                script_scenario_reuse.addgoal(1, new Hash {{"type", "stare"}, {"gaze", "babyvision"}, {"view", 1}, {"time", 100}, {"otime", 100}, {"prog", 0}, {"goal", "babyspeedslow"}, {"phaseless", 1}, {"action", "happy"}, {"inaction", "basic"}});
                script_scenario_reuse.addgoal(2, new Hash {{"type", "stare"}, {"gaze", "baby"}, {"time", 100}, {"otime", 100}, {"prog", 0}, {"goal", "babydistin"}, {"phaseless", 1}});
                script_scenario_reuse.addgoal(3, new Hash {{"type", "stare"}, {"gaze", "mc"}, {"eye", "babyvision"}, {"time", 100}, {"otime", 100}, {"prog", 0}, {"goal", "babydistout"}, {"phaseless", 1}});
                // Goal slot 4 alternates between this antistare (1000) and a stare (500), swapping
                // in "babytalk" and "babytalkstop", so the baby talks while watched and falls
                // silent otherwise.
                script_scenario_reuse.addgoal(4, new Hash {{"type", "antistare"}, {"gaze", "mc"}, {"eye", "babyvision"}, {"time", 1000}, {"otime", 1000}, {"prog", 0}, {"goal", "babytalk"}, {"phaseless", 1}});
                // Goals 5 and 6 have no handler and only accumulate look time; their remaining
                // "time" is read back when the 16000 window ends in "8_timeout".
                script_scenario_reuse.addgoal(5, new Hash {{"type", "look"}, {"gaze", "mc"}, {"eye", "babyvision"}, {"time", 16500}, {"prog", 0}, {"phaseless", 1}});
                script_scenario_reuse.addgoal(6, new Hash {{"type", "look"}, {"gaze", "baby"}, {"time", 16500}, {"prog", 0}, {"phaseless", 1}});
                script_scenario_reuse.levelphase = "8";
                script_scenario_reuse.timeforce(16000, 1);
        break;
        case "babyspeedfast":
            case "babyspeedslow":
                if (phase == "babyspeedfast")
                {
                    script_scenario_reuse.changegoal(0, "time", null, 100);
                    // Goal 0 lowers the speed by one step and goal 1 raises it, and no step is
                    // taken once the value is at or past its bound.
                    script_eyes.eyespd[2] -= script_eyes.eyespd[2] <= eyespdmin ? 0 : eyespdtransfer;
                }
                if (phase == "babyspeedslow")
                {
                    script_scenario_reuse.changegoal(1, "time", null, 100);
                    script_eyes.eyespd[2] += script_eyes.eyespd[2] >= eyespdmax ? 0 : eyespdtransfer;
                }
                // Slot 3 is kept equal to slot 2 and mousemoveupdate is called so eyesfollowmouse
                // uses the new value straight away.
                script_eyes.eyespd[3] = script_eyes.eyespd[2];
                script_eyes.mousemoveupdate();
                // Same mapping as in Start, so lid openness follows the speed over a 90 animation.
                a = (script_eyes.eyespd[2] - eyespdmin) / (eyespdmax - eyespdmin) * 50 / 100f; 
                script_eyes.eyelidanim(eyelidL, eyelidL_line, string.Empty, 90, a);
                script_eyes.eyelidanim(eyelidR, eyelidR_line, string.Empty, 90, a);
        break;
        case "babydistout":
            case "babydistin":
                if (phase == "babydistout")
                {
                    script_scenario_reuse.changegoal(3, "time", null, 100);
                    script_eyes.eyesmax[2] += script_eyes.eyesmax[2] >= eyedistmax ? 0 : eyedisttransfer;
                }
                if (phase == "babydistin")
                {
                    script_scenario_reuse.changegoal(2, "time", null, 100);
                    script_eyes.eyesmax[2] -= script_eyes.eyesmax[2] <= eyedistmin ? 0 : eyedisttransfer;
                }
                // Mirrors the distance to slot 3 and refreshes, as the speed branch does.
                script_eyes.eyesmax[3] = script_eyes.eyesmax[2];
                script_eyes.mousemoveupdate();
        break;
        case "babytalk": //only at mc
                script_scenario_reuse.addgoal(4, new Hash {{"type", "stare"}, {"gaze", "mc"}, {"eye", "babyvision"}, {"time", 500}, {"otime", 500}, {"prog", 0}, {"goal", "babytalkstop"}, {"phaseless", 1}});
                script_anims.gotoAndPlay(baby_mouth, "talk");
        break;
        case "babytalkstop":
                script_scenario_reuse.addgoal(4, new Hash {{"type", "antistare"}, {"gaze", "mc"}, {"eye", "babyvision"}, {"time", 1000}, {"otime", 1000}, {"prog", 0}, {"goal", "babytalk"}, {"phaseless", 1}});
                script_anims.gotoAndPlay(baby_mouth, "notalk");
        break;
        case "8_timeout":
                script_anims.gotoAndPlay(baby_mouth, "notalk");
                tempvar = script_scenario_reuse.getgoal(5);
                // Converts the goal's remaining time into a percentage of the 16000 window: 16500
                // left gives 0, 8500 gives 50 and 500 gives 100; a comes from goal 5 and b from
                // goal 6.
                a = UnityEngine.Mathf.Floor((16000 - (script_scenario_reuse.floater( RuntimeServices.UnboxSingle(tempvar["time"]) ) - 500)) / 16000f * 100);
                tempvar = script_scenario_reuse.getgoal(6);
                var b = UnityEngine.Mathf.Floor((16000 - (script_scenario_reuse.floater( RuntimeServices.UnboxSingle(tempvar["time"]) ) - 500)) / 16000f * 100);
                var ending = "Nothing prepares you to be a parent.\nYour child will grow up to be ";
                // Each score falls into three bands, above 60, below 40 or in between, and the 3 ×
                // 3 combination picks the ending line, with a separate wording for region "aus".
                if (a > 60)
                {
                    if (b > 60)
                        ending += script_scenario_reuse.currentregion == "aus" ? "a bit of a dill." : "kind and wonderful despite their flaws.";
                    else if (b < 40)
                        ending += script_scenario_reuse.currentregion == "aus" ? "a full-on bogan." : "a constant reminder of your failures.";
                    else
                        ending += script_scenario_reuse.currentregion == "aus" ? "a nong." : "as socially inept as you.";
                }
                else if (a < 40)
                {
                    if (b > 60)
                        ending += script_scenario_reuse.currentregion == "aus" ? "a top bloke." : "your greatest achievement.";
                    else if (b < 40)
                        ending += script_scenario_reuse.currentregion == "aus" ? "a right prick." : "morally bankrupt.";
                    else
                        ending += script_scenario_reuse.currentregion == "aus" ? "a battler." : "a source of pride.";
                }
                else
                {
                    if (b > 60)
                        ending += script_scenario_reuse.currentregion == "aus" ? "a larrikin." : "a good person.";
                    else if (b < 40)
                        ending += script_scenario_reuse.currentregion == "aus" ? "a dickhead." : "an ass.";
                    else
                        ending += script_scenario_reuse.currentregion == "aus" ? "a bludger." : "exceptionally average.";
                }
                // The menu mouth is happy once b reaches 40, and each eyelid value is set from one
                // score: the left from b, the right from a with the order reversed.
                script_anims.retainer().mainmenumouth = b >= 40 ? "happy" : "mad";
                script_anims.retainer().mainmenushadow = true;
                script_anims.retainer().eyelidL = b <= 60 ? (b >= 40 ? 0.4f : 0.2f) : 0.6f;
                script_anims.retainer().eyelidR = a <= 60 ? (a >= 40 ? 0.4f : 0.6f) : 0.2f;
                // Flags the "baby" achievement before the ending text is shown.
                script_anims.retainer().awardachievement = "baby";
                StartCoroutine(script_scenario_reuse.textbox(ending, 2, textcolor, string.Empty));
                // clearphase runs after the ending textbox coroutine is started, and no further
                // phase is scheduled here.
                script_scenario_reuse.clearphase();
        break;
        }
    }
}
