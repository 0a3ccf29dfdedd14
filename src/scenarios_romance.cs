/*
 * Runs a checkout scene as a chain of string-named phases. Each frame, Update checks the shared
 * scenarios_reuse component for a pending levelphaser value, runs it through level, then clears
 * it. Phase "0" sets up the scene and "1" registers six goals. The timeout phases step a
 * three-frame register sprite forward and then end with success. The cases named after the goals'
 * goal values show a message and call clearphase. Each case that moves the scene on writes the
 * next number into levelphase, which matches the prefix of the next timeout case, such as "2" and
 * then "2_timeout".
 */
using UnityEngine;
using Boo.Lang;

public class scenarios_romance : MonoBehaviour
{
	public AudioClip bgaud;
	public Color textcolor;
	public GameObject guy_mouth;
	public GameObject cashier_mouth;
	
	public AudioClip snd_register;

	/// <summary>
	/// Setting levelphaser back to null after handling it keeps the same phase from running again
	/// on the next frame.
	/// </summary>
	public virtual void Update()
	{
		// For when a textbox option selected, or when some update-based trigger needed
		scenarios_reuse scen = GetComponent<scenarios_reuse>();
		if (scen.levelphaser != null) {
			level(scen.levelphaser);
			scen.levelphaser = null;
		}
	}

	/// <summary>
	/// Each sprite is enabled only when its index equals frame, so 1 to 3 shows exactly one frame
	/// and any other value hides all three. For example, frame 2 shows only register_0002.
	/// </summary>
	public virtual void registeron(int frame)
	{
		GameObject letsee = null;
		
		// Show only the given frame of the register
		letsee = GameObject.Find("register/register_0001");
		letsee.GetComponent<SpriteRenderer>().enabled = frame == 1 ? true : false;
		
		letsee = GameObject.Find("register/register_0002");
		letsee.GetComponent<SpriteRenderer>().enabled = frame == 2 ? true : false;
		
		letsee = GameObject.Find("register/register_0003");
		letsee.GetComponent<SpriteRenderer>().enabled = frame == 3 ? true : false;
	}	

	/// <summary>
	/// Strings that match no case fall through the switch and change nothing.
	/// </summary>
	public virtual void level(string phase)
	{
		scenarios_reuse scen = GetComponent<scenarios_reuse>();
		sndcontrol snd = GetComponent<sndcontrol>();
		anims anims = GetComponent<anims>();
		eyesfollowmouse efm = GetComponent<eyesfollowmouse>();
		
		GameObject letsee = null;
		
		switch (phase)
		{
			case "0":
				anims.retainer().mainmenumouth = "mad";
		
				snd.play(bgaud, 100, 0);
				registeron(1);
			
				efm.npc_botheyes("cashier,pos1_15_1,pos1_15_1");
				
				letsee = GameObject.Find("CASHIER/plate");
				// These two lines swap plates by region. When currentregion is "jpn", "plate
				// breasts" shows and "plate" hides, and every other region gets the reverse, so
				// exactly one plate is visible.
				letsee.GetComponent<SpriteRenderer>().enabled = scen.currentregion == "jpn" ? false : true;
				
				letsee = GameObject.Find("CASHIER/plate breasts");
				letsee.GetComponent<SpriteRenderer>().enabled = scen.currentregion == "jpn" ? true : false;
				
				anims.gotoAndPlay(cashier_mouth, "basic");
				anims.gotoAndPlay(guy_mouth, "basic");

				scen.levelphase = "1";
				if (scen.currentregion == "aus") StartCoroutine(scen.textbox("Buy some frangers from the servo.", 0, textcolor, string.Empty));
				else StartCoroutine(scen.textbox("Purchase the condoms.", 0, textcolor, string.Empty));
				break;
			case "1":
				// cleargoals runs before the addgoal calls, so no goals from earlier phases stay
				// alongside the six added here at indices 0 to 5. Every one is marked phaseless.
				scen.timeforce(2000, 1);
				scen.cleargoals();
				
				scen.addgoal(0, new Hash { {"type", "stare"}, {"gaze", "vision"}, {"view", 1}, {"time", 1000}, {"otime", 1000}, {"prog", 0}, {"goal", "store_weirdo"}, {"phaseless", 1} });
				scen.addgoal(1, new Hash { {"type", "look"}, {"gaze", "npc"}, {"time", 2000}, {"prog", 0}, {"goal", "store_creep"}, {"phaseless", 1} });

				// Goals 2 to 4 differ only in gaze direction, goal name and talking mouth
				// animation. Their reaction and unreaction values use the same comma-separated
				// form that npc_botheyes takes.
				scen.addgoal(2, new Hash { {"type", "stare"}, {"gaze", "ul"}, {"time", 1000}, {"otime", 1000}, {"prog", 0}, {"goal", "store_yammer"}, {"action", "happy talk"}, {"inaction", "basic"}, {"reaction", "cashier,mc_15_120,mc_15_120"}, {"unreaction", "cashier,pos1_15_120,pos1_15_120"}, {"phaseless", 1} });
				scen.addgoal(3, new Hash { {"type", "stare"}, {"gaze", "dr"}, {"time", 1000}, {"otime", 1000}, {"prog", 0}, {"goal", "store_mumble"}, {"action", "basic talk"}, {"inaction", "basic"}, {"reaction", "cashier,mc_15_120,mc_15_120"}, {"unreaction", "cashier,pos1_15_120,pos1_15_120"}, {"phaseless", 1} });
				scen.addgoal(4, new Hash { {"type", "stare"}, {"gaze", "dl"}, {"time", 1000}, {"otime", 1000}, {"prog", 0}, {"goal", "store_yell"}, {"action", "mad talk"}, {"inaction", "basic"}, {"reaction", "cashier,mc_15_120,mc_15_120"}, {"unreaction", "cashier,pos1_15_120,pos1_15_120"}, {"phaseless", 1} });
				scen.addgoal(5, new Hash { {"type", "look"}, {"gaze", "else"}, {"time", 2000}, {"prog", 0}, {"goal", "store_stare"}, {"phaseless", 1} });

				scen.levelphase = "2";
				break;
			case "2_timeout":
				efm.npc_botheyes("cashier,pos2_15_120,pos2_15_120");
				registeron(2);
				// This rewrites the unreaction of goals 2 to 4 to pos2, matching the eye position
				// set above. Without it, the cashier's eyes would go back to pos1 after a talking
				// reaction.
				scen.changegoal(2, "unreaction", "cashier,pos2_15_120,pos2_15_120", 0);
				scen.changegoal(3, "unreaction", "cashier,pos2_15_120,pos2_15_120", 0);
				scen.changegoal(4, "unreaction", "cashier,pos2_15_120,pos2_15_120", 0);
				scen.timeforce(2000, 1);
				scen.levelphase = "3";
				break;
			case "3_timeout":
				// The register sound and the last frame go together, and this wait of 1000 is half
				// the 2000 used in the earlier phases.
				snd.play(snd_register, 100, 0);
				registeron(3);
				scen.timeforce(1000, 1);
				scen.levelphase = "4";
				break;
			case "store_yammer":
				// Failure messages use mode 1 and white, while instructions and success use mode 0
				// and textcolor. None of these cases sets levelphase.
				scen.clearphase();
				if (scen.currentregion == "aus") StartCoroutine(scen.textbox("Chill out, mate.", 1, Color.white, string.Empty));
				else StartCoroutine(scen.textbox("You're acting too excited about purchasing a product.", 1, Color.white, string.Empty));
				break;
			case "store_yell":
				scen.clearphase();
				if (scen.currentregion == "aus") StartCoroutine(scen.textbox("Quit shouting about rubbers, ya galah.", 1, Color.white, string.Empty));
				else StartCoroutine(scen.textbox("Please stop shouting about condoms.", 1, Color.white, string.Empty));
				break;
			case "store_mumble":
				scen.clearphase();
				if (scen.currentregion == "aus") StartCoroutine(scen.textbox("With all your mumbling people will think you're waiting on the methadone clinic to open.", 1, Color.white, string.Empty));
				else StartCoroutine(scen.textbox("Please don't mumble under your breath.", 1, Color.white, string.Empty));
				break;
			case "store_stare":
				scen.clearphase();
				if (scen.currentregion == "aus") StartCoroutine(scen.textbox("Don't need to be so awkward about buying latex gloves.", 1, Color.white, string.Empty));
				else StartCoroutine(scen.textbox("Don't avoid interaction so much.", 1, Color.white, string.Empty));
				break;
			case "store_creep":
				scen.clearphase();
				if (scen.currentregion == "aus") StartCoroutine(scen.textbox("Quit bein' a creepo.", 1, Color.white, string.Empty));
				else StartCoroutine(scen.textbox("You're making the cashier uncomfortable with your staring.", 1, Color.white, string.Empty));
				break;
			case "store_weirdo":
				scen.clearphase();
				if (scen.currentregion == "aus") StartCoroutine(scen.textbox("Oi, you jizzing your trackies in the middle of the servo? Save it for the root.", 1, Color.white, string.Empty));
				else StartCoroutine(scen.textbox("Please stop doing that.", 1, Color.white, string.Empty));
				break;
			case "4_timeout":
				// clearphase runs before the success text, and phase "5" follows.
				scen.clearphase();
				if (scen.currentregion == "aus") StartCoroutine(scen.textbox("Root away, young battler.", 0, textcolor, string.Empty));
				else StartCoroutine(scen.textbox("You've successfully purchased the condoms.", 0, textcolor, string.Empty));
				scen.levelphase = "5";
				break;
			case "5":
				// Application.LoadLevel loads a scene by name, so "sex_girl" must exist among the
				// build's scenes.
				Application.LoadLevel("sex_girl");
				break;
		}
	}
}
