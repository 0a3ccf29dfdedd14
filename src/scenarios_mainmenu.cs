/*
 * Drives a main menu scene: on Start it loads saved level progress and region from PlayerPrefs,
 * then regionorder shows the matching region button, refreshes level buttons through checklocks,
 * and toggles region extras and censor sprites. It then applies one-shot values left on the anims
 * retainer (mouth animation, shadow overlay, eyelid positions, an achievement to award) and clears
 * each one so it fires only once. dressmc switches to a scene variant named "mainmenu" plus a
 * suffix.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
[System.Serializable]
public class scenarios_mainmenu : MonoBehaviour
{
	/// <summary>
	/// One state per level button: 0 is open and clickable, 1 is visible but locked and disabled, 2
	/// is hidden, and any other value leaves the button unchanged; prog and lockgraphics must be at
	/// least as long as levelbtns.
	/// </summary>
	public int[] prog;
	public GameObject[] levelbtns;
	public GameObject[] lockgraphics;
	public Boo.Lang.Hash @async = new Boo.Lang.Hash();
	public string currentregion = "http";
	public GameObject regionpos;
	public GameObject[] regionbtns;
	public GameObject[] regionextras;
	public GameObject guy_mouth;
	public virtual void checklocks ()
	{
		for (int i= 0; i < levelbtns.Length; i++) {
			// && binds tighter than ||, so in region "cn" button 5 is hidden whatever its progress
			// value.
			if (prog[i] == 2 || currentregion == "cn" && i == 5) {
				lockgraphics[i].SetActive(false);
				levelbtns[i].SetActive(false);
			}
			else if (prog[i] == 1) {
				lockgraphics[i].SetActive(true);
				levelbtns[i].SetActive(true);
				levelbtns[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
			}
			else if (prog[i] == 0) {
				lockgraphics[i].SetActive(false);
				levelbtns[i].SetActive(true);
				levelbtns[i].GetComponent<UnityEngine.UI.Button>().interactable = true;
			}
		}
	}
	public virtual void regionorder ()
	{
		foreach(GameObject pi in regionbtns) {
			// Buttons are matched by GameObject name, so only those named exactly like
			// currentregion stay active.
			pi.SetActive(pi.name == currentregion);
		}
		checklocks();
		getregionextras();
	}
	public virtual void getregionextras ()
	{
		// Resetting all three first leaves at most one extra on; regions other than usa, jpn and
		// cn show none.
		regionextras[0].SetActive(false);
		regionextras[1].SetActive(false);
		regionextras[2].SetActive(false);
		switch (currentregion) {
		case "usa":
			regionextras[0].SetActive(true);
			break;
		case "jpn":
			regionextras[1].SetActive(true);
			break;
		case "cn":
			regionextras[2].SetActive(true);
			break;
		default:
			break;
		}
		nudecensor();
	}
	public virtual void nudecensor ()
	{
		// GameObject.Find returns null when a path is missing, so this scene must contain all
		// three objects.
		if (Application.loadedLevelName != "mainmenu_nude") return;
		GameObject regioncensor2 = null;
		regioncensor2 = GameObject.Find("GUY/plate face censor");
		regioncensor2.GetComponent<SpriteRenderer>().enabled = currentregion == "jpn";
		regioncensor2 = GameObject.Find("GUY/plate nipple censor");
		regioncensor2.GetComponent<SpriteRenderer>().enabled = currentregion == "aus" || currentregion == "cn";
		regioncensor2 = GameObject.Find("GUY/plate");
		// The face censor shows for jpn, the nipple censor for aus or cn, and the plain plate
		// otherwise, so exactly one of the three is enabled.
		regioncensor2.GetComponent<SpriteRenderer>().enabled = !(currentregion == "jpn" || currentregion == "aus" || currentregion == "cn");
	}
	public virtual void dressmc (String body)
	{
		// For example, body "_nude" loads "mainmenu_nude"; if that scene is already loaded,
		// nothing happens.
		if (Application.loadedLevelName != "mainmenu" + body) {
			Application.LoadLevel("mainmenu" + body);
		}
	}
	public virtual void Start ()
	{
		eyesfollowmouse eyef = GetComponent<eyesfollowmouse>();
		eyef.eyestart();
		int[] levels = PlayerPrefsX.GetIntArray("Levels");
		// A saved array whose length differs from prog is overwritten with the default values,
		// which drops its stored progress.
		if (levels.Length == prog.Length) {
			prog = levels;
		}
		else {
			PlayerPrefsX.SetIntArray("Levels", prog);
			PlayerPrefs.Save();
		}
		string region = PlayerPrefs.GetString("Region");
		// An empty or absent saved region keeps the default currentregion.
		if (!string.IsNullOrEmpty(region)) {
			currentregion = region;
		}
		regionorder();
		anims animes = GetComponent<anims>();
		var retain = animes.retainer();
		if (retain.mainmenumouth != string.Empty) {
			animes.gotoAndPlay(guy_mouth, retain.mainmenumouth);
			retain.mainmenumouth = string.Empty;
		}
		if (retain.mainmenushadow) {
			GameObject go2 = GameObject.Find("GUY/overlay");
			go2.GetComponent<SpriteRenderer>().enabled = true;
			retain.mainmenushadow = false;
		}
		// Eyelid positions are applied only in the plain "mainmenu" scene, but they are reset to 0
		// only there too.
		if (Application.loadedLevelName == "mainmenu") {
			eyef.seteyelids(GameObject.Find("GUY/eyelidL"), GameObject.Find("GUY/eyelidL/eyelid_white"), GameObject.Find("GUY/eyelidL line"));
			eyef.eyelid(GameObject.Find("GUY/eyelidL"), GameObject.Find("GUY/eyelidL line"), retain.eyelidL);
			eyef.eyelid(GameObject.Find("GUY/eyelidR"), GameObject.Find("GUY/eyelidR line"), retain.eyelidR);
			retain.eyelidL = 0;
			retain.eyelidR = 0;
		}
		if (retain.awardachievement != string.Empty) {
			Steamworks.SteamUserStats.SetAchievement(retain.awardachievement);
			// StoreStats sends the achievement set on the line above to Steam.
			Steamworks.SteamUserStats.StoreStats();
			retain.awardachievement = string.Empty;
		}
	}
}
