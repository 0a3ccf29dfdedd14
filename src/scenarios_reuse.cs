/*
 * Runs a gaze-driven level inside a scene: each frame, while eye testing is on, it checks the
 * registered goals against the current gaze and hit flags and signals progress by writing a phase
 * name into levelphaser. Goals are hashtables kept in an index-ordered array and evaluated in that
 * order, so "and" and "else" entries depend on the goals before them. A text box coroutine pauses
 * testing and shows a result, and the click handler then resumes the phase, reloads a scene or
 * goes to a menu. Level unlocks are saved to PlayerPrefs, and achievements and leaderboard scores
 * go to Steam.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Steamworks;

[System.Serializable]
public class scenarios_reuse : MonoBehaviour {
	
	public string currentregion;
	public string levelphase;
	/// <summary>
	/// Absolute deadline in whole milliseconds of game time, set by timeforce; 0 means no timeout
	/// is armed.
	/// </summary>
	public int timed;
	public int timedforce;
	public string levelphaser;
	int goalscount;
	Array goals=new Array();
	
	string gaze;
	/// <summary>
	/// Read by goalcheck as booleans under keys shaped who_target or who_target_invert, where who
	/// is a goal's eye value or "vision".
	/// </summary>
	public Hash currenthits=new Hash();
	public AudioClip snd_bigbuttonpress;
	/// <summary>
	/// Chosen by the last textbox call: 1 marks a failure and 2 a success, and textclick branches
	/// on it.
	/// </summary>
	int endclick;
	public string body="";
	string returnto="";
	public GameObject tipgo;
	public GameObject texttip;
	public GameObject textboxgo;
	public GameObject returnboxgo;
	public GameObject textinbox;
	public AudioClip snd_success;
	public AudioClip snd_fail;
	public Color defaultbuttoncolor;
	int score;
	CallResult<LeaderboardFindResult_t> callresult;
	

	public void Start () {
		var eyefollow = GetComponent<eyesfollowmouse>();
		eyefollow.eyestart();
		currentregion = PlayerPrefs.GetString("Region");
		levelphase="0";
		levelphaser="0";
	}
	public void Update () {
		var eyefollow = GetComponent<eyesfollowmouse>();
		// Goals are neither checked nor timed while testing is off, which textbox does while a
		// message is shown.
		if (!eyefollow.testingnow)return;
	
	
		var countit=goalcheck();
		if (timed!=0 && getTimer()>timed){
			// A nonzero goalcheck result, such as a look or stare that is still matching, delays
			// the timeout unless the force flag was set.
			if (countit==0 || timedforce!=0) {	
			timed=0;
			timedforce=0;
			levelphaser=levelphase+"_timeout";
			}
		}
		
	}
	
	public void timeforce (int time,int force) {
		// For example, at 12000 ms with time 5000 the deadline becomes 17000, and Update fires the
		// timeout on the first frame after it.
		timed=(int)(getTimer()+time);
		timedforce=force;
	}

	public void saveprogress(int unlock){
		var levels = PlayerPrefsX.GetIntArray ("Levels");
		levels[unlock] = 0;
		PlayerPrefsX.SetIntArray ("Levels", levels);
		PlayerPrefs.Save();
	}
	
	
	public void multiprogress(int unlock,string nam,int key,int keycount){
		// Each part is stored under its own key such as name0 or name1, and the level unlocks only
		// once every key from 0 to keycount-1 is set.
		PlayerPrefs.SetInt(nam+key,1);
		PlayerPrefs.Save();
		for (var a=0;a<keycount;a++){
			if (PlayerPrefs.GetInt(nam+a)==0)return;
		}
		saveprogress(unlock);
	}
	

	public void cleargoals() {goals=new Array();}
	public void addgoal(int id,Hashtable obj) {goals[id]=obj;}
	public Hashtable getgoal(int id) {return (Hashtable)goals[id];}
	public int getgoalint(int id,string prop) {return inter(unboxer(getgoal(id)[prop]));}
	public void changegoal(int id,string prop,string val1,int val2){
		var temp=getgoal(id);
		// A non-null string wins, so the integer is stored only when val1 is null.
		temp[prop]=(val1!=null?(object)val1:val2);
		goals[id]=temp;
	}
	
	public string stringer(string ret) {return ret;}
	public int inter(int ret) {return ret;}
	public float floater(float ret) {return ret;}
	public GameObject gober(GameObject ret) {return ret;}
	public float getTimer() {return Mathf.Floor(Time.time*1000);}
	public void changegaze(string txt){gaze=txt;}
	public string getgaze() {return gaze;}
	
	static bool booler(object ret) {return RuntimeServices.ToBool(ret);}
	static int unboxer(object ret) {return RuntimeServices.UnboxInt32(ret);}
	static bool equaler(object left,object right) {return RuntimeServices.EqualityOperator(left,right);}
	
	public void goalreached(int id) {
		var temp=getgoal(id);
		// A phaseless goal sets its goal name as the whole phase, and any other goal is appended
		// to the current phase with an underscore.
		if (booler(temp["phaseless"])) levelphaser=stringer((string)temp["goal"]);
		else  levelphaser=levelphase+"_"+temp["goal"];

	}
	
	public int goalcheck() {
			
			var eyefollow = GetComponent<eyesfollowmouse>();
			var anim = GetComponent<anims>();
		
			var actionmove=0;
			var actionclear="0";
			var currently=new Hash();
			var note=0;
			var nomatch=1;
			var unand=1;
			var elseseen=0;
			
			for (var a=0;a<goals.length;a++){
				var check=getgoal(a);
			
				
				if (check== null) continue;
				
				var agree=0;
				
		
	
					
				string gazetype=(string)check["gaze"];
				
			
				// An "and" goal agrees unless an earlier matching goal had noand, and an "else"
				// goal agrees only if no earlier goal matched.
				if (equaler(check["gaze"],"and")) agree=unand;
				else if (equaler(check["gaze"],"else")) {agree=nomatch;elseseen=1;}
			
			
				else{
				
				
					if (equaler(check["type"],"glancebetween")){
						var seedsplit = gazetype.Split(","[0]);
						// The target cycles through the comma list by the remaining count, so with
						// "a,b,c" and count 4 the target is b.
						gazetype = seedsplit[inter(unboxer(check["count"]))%seedsplit.Length];
					}
					if (booler(check["view"])) agree=(gaze==gazetype?1:0);
					else {
						object who=(booler(check["eye"])?check["eye"]:"vision");
						if (booler(check["inverteye"])) agree=( booler(currenthits[who+"_"+gazetype+"_invert"])?1:0);
						else agree= ( booler(currenthits[who+"_"+gazetype])?1:0);
					
					}
				}

				

				
				// Not matching ends a glance, since a glance counts on leaving its target, and it
				// resets look and stare progress; antilook and antistare run their countdown while
				// not matched.
				if (agree==0){
					switch (check["type"] as string){
					
						case "glancebetween":
						case "glance":
							if (booler(check["prog"])) {
								check["prog"]=0;
								check["count"]=inter(unboxer(check["count"]))-1;
								if (equaler(check["count"],0)){
									goalreached(a);
									if (!booler(check["dontreturn"]))return 1;
									else note=1;
								}
							
							}
						break;

						case "antistare":
						case "antilook":
							if (!equaler(check["prog"],0)) {
								// prog holds the time the goal was last checked, so with time
								// 3000, prog 10000 and now 10500 the time left drops to 2500.
								check["time"]=inter(unboxer(check["time"]))-(getTimer()-inter(unboxer(check["prog"])));
								if (inter(unboxer(check["time"]))<=0) {
									goalreached(a);
									if (!booler(check["dontreturn"]))return 1;
									else note=1;
								}
							}
							check["prog"]=getTimer();
						break;
						
						case "look":
							check["prog"]=0;
						break;
						
						case "stare":
							check["prog"]=0;
							check["time"]=check["otime"];
						break;
					}
					
				// The idle animation is only remembered while no matching goal has started an
				// action in this pass.
				if (actionmove==0 && booler(check["inaction"])){
					var thing=(string)check["inaction"];
					actionclear=thing;
				}
				if (booler(check["unreaction"])) {
					var seedsplit = stringer((string)check["unreaction"]).Split(","[0]);
					// Only the first unreaction for each first comma field is kept, and a reaction
					// already stored there as "0" blocks it.
					if (currently[seedsplit[0]]==null)currently[seedsplit[0]]= check["unreaction"];
				}
			
				
				}//IF AGREE==0
				
				
				else{
					nomatch=0;
					if (booler(check["noand"])) unand=0;
					if (booler(check["action"])){
						actionmove=1;
						anim.gotoAndPlay(GameObject.Find("GUY/mouth"),(string)check["action"]);
						actionclear="0";
					}
				
	
					if (booler(check["reaction"])) {
						eyefollow.npc_botheyes((string)check["reaction"]);
						var seedsplit = stringer((string)check["reaction"]).Split(","[0]);
							// Storing "0" marks this key as handled, so the loop after the goals
							// skips it and a later unreaction cannot take it.
							currently[seedsplit[0]]="0";
					}
				

					switch (check["type"] as string){
						case "glancebetween":
						case "glance":
							check["prog"]=1;
						break;

					
							
						case "antilook":
							check["prog"]=0;
						break;
						
						case "antistare":
							check["prog"]=0;
							check["time"]=check["otime"];
						break;
						
						case "stare":
						case "look":

								// Look and stare count the time matched down the same way
								// antistare counts the time not matched; a look or stare that is
								// still running also makes the result 1.
								if (!equaler(check["prog"],0)) {
									check["time"]=inter(unboxer(check["time"]))-(getTimer()-inter(unboxer(check["prog"])));
									if (inter(unboxer(check["time"]))<=0) {
										goalreached(a);
										if (!booler(check["dontreturn"]))return 1;
										else note=1;
									}
								}
								check["prog"]=getTimer();
								note=1;
						break;
						
	
					
					}
						// Once an "else" goal has been seen, the first goal that matches at or
						// after it stops the scan.
						if (elseseen!=0)break;
				}//ELSE
			}
				// Early returns on a reached goal skip this step, so the idle animation and
				// pending unreactions run only after a full pass.
				if (actionclear!="0")anim.gotoAndPlay(GameObject.Find("GUY/mouth"),actionclear);
				foreach (DictionaryEntry item in currently){
					if (equaler(item.Value,"0"))continue;
					eyefollow.npc_botheyes((string)item.Value);
				}
				
			
			return note;
	}


	public void setlevelnam(string nam){returnto=nam;}
	

	public void textclick(){
		var sound=GetComponent<sndcontrol>();
		// After a failure, a return scene other than the current one is loaded; otherwise the
		// phase is reset to "0" and then restarted below.
		if (endclick==1){
			sound.stopall();
			if (!System.String.IsNullOrEmpty(returnto) && returnto != Application.loadedLevelName){
				Application.LoadLevel(returnto);
				return;
			}
			else levelphase="0";
		}
		sound.play(snd_bigbuttonpress,100,0);
		textboxgo.SetActive(false);
		returnboxgo.SetActive(false);
		if (endclick==2)Application.LoadLevel("mainmenu"+body);
		else{
			// Copying the phase into levelphaser restarts the current phase and turns goal
			// checking back on.
			levelphaser=levelphase;
			var eyefollow = GetComponent<eyesfollowmouse>();
			eyefollow.testingnow=true;
		}
	}
	
	public void returntomenu(){
		var sound=GetComponent<sndcontrol>();
		sound.play(snd_bigbuttonpress,100,0);	
		if (Application.loadedLevelName=="letsplay")Application.LoadLevel("mainmenu_leper");
		else Application.LoadLevel("mainmenu");
	}
	
	public IEnumerator textbox(string txt,int end,Color setcolor,string tip="") {
		tipgo.SetActive(false);
		textboxgo.SetActive(false);
		returnboxgo.SetActive(false);
		// An empty message only hides the boxes and leaves testing in its current state.
		if (txt==string.Empty)yield break;
		// Waiting one fixed update comes before testing is switched off and the box is shown.
		yield return new WaitForFixedUpdate();
		var eyefollow = GetComponent<eyesfollowmouse>();
		eyefollow.testingnow=false;
		
		textboxgo.SetActive(true);
		
		Button btn = textboxgo.GetComponent<Button>();
		var go = btn.colors;
		// A failure box keeps the default button colours, while every other box takes the colour
		// of its text.
		var new_color = (end!=1?setcolor:defaultbuttoncolor);
		go.highlightedColor = new_color;
		btn.colors = go;
		
		var go2 = btn.colors;
		new_color = (end!=1?setcolor:defaultbuttoncolor);
		go2.pressedColor = new_color;
		btn.colors = go2;
		
		
		Text tbx= textinbox.GetComponent<Text>();
		tbx.text=txt;
		tbx.color=setcolor;
		var snd = GetComponent<sndcontrol>();
		
		endclick=end;
		if (end==2)snd.play(snd_success,100,0);
		else if(end==1){
			if (tip!=string.Empty){
				var anim=GetComponent<anims>();
				var retain=anim.retainer();
				var nam=Application.loadedLevelName+"_"+tip;
				if (retain.fails[nam]==null)retain.fails[nam]=1;
				else retain.fails[nam]=inter(unboxer(retain.fails[nam]))+1;
				// Failures are counted per scene and tip, so the tip appears on the third, sixth
				// and every later third failure.
				if (inter(unboxer(retain.fails[nam]))%3==0){
					tipgo.SetActive(true);
					texttip.GetComponent<Text>().text="TIP: "+tip;
				}			
			}
			snd.play(snd_fail,100,0);
			returnboxgo.SetActive(true);
		}
	
	
	}
	
	public void clearphase() {
		timed=0;
		cleargoals();
		levelphase="0";
	}
	
  public void cheevo(string name) {
    SteamUserStats.SetAchievement(name);
    SteamUserStats.StoreStats();
  }
  
  public void leaderboardentry(string name, int newscore) {
    score = newscore;
    callresult = CallResult<LeaderboardFindResult_t>.Create(this.onFindLeaderboard);
    // The score and the call result are kept in fields because the upload happens later in the
    // callback, and a call result that is collected never calls back.
    callresult.Set(SteamUserStats.FindLeaderboard(name), this.onFindLeaderboard);
  }
  public void onFindLeaderboard(LeaderboardFindResult_t pCallback, bool failure) {
    // No score is sent when the lookup fails or finds no board of that name.
    if (failure || pCallback.m_bLeaderboardFound == 0) return;
    var hLeaderboard = pCallback.m_hSteamLeaderboard;
    var pScoreDetails = new int[0];
    // The stored score is sent with no extra details, and with keep-best the board keeps the
    // higher of the old and new score.
    SteamUserStats.UploadLeaderboardScore(
      hLeaderboard,
      ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest,
      this.score,
      pScoreDetails,
      0);
  }
}
