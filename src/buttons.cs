/*
 * Menu UI handlers: each click or hover plays a sound through the sndcontrol on this same object,
 * and region and level clicks also change stored state or scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttons : MonoBehaviour {
	
	public GameObject menubuttons;
	public AudioClip snd_buttonpress;
	public AudioClip snd_bigbuttonselect;
	public AudioClip snd_buttonselect;
	public AudioClip snd_buttonlocked;

	public void twitterclick() {
		Application.OpenURL("http://twitter.com/exampledev");
		sndcontrol sccp = GetComponent <sndcontrol>();
		sccp.play(snd_buttonpress, 100, 0);
	}
	public void webclick() {
		Application.OpenURL("http://studio.example");
		sndcontrol sccp = GetComponent <sndcontrol>();
		sccp.play(snd_buttonpress, 100, 0);
	}
public void regionclick(string nam) {
		sndcontrol sccp = GetComponent<sndcontrol>();
		sccp.play(snd_buttonpress, 100, 0);
		scenarios_mainmenu smm = GetComponent<scenarios_mainmenu>();
		smm.currentregion = nam;
		// The region is persisted and saved at once, and currentregion is set before regionorder
		// runs.
		PlayerPrefs.SetString("Region", nam);
		PlayerPrefs.Save();
		smm.regionorder();
	}
public void levelclick( string nam) {
		sndcontrol sccp = GetComponent <sndcontrol>();
		// Earlier sounds are stopped first, then the press sound starts just before the named
		// scene loads.
		sccp.stopall();
		sccp.play(snd_buttonpress, 100, 0);
		Application.LoadLevel(nam);
	}

public void hoversnd(GameObject go){
	sndcontrol sccp = GetComponent<sndcontrol>();
	string goname = go.name;
	// Textbox and Return are matched by name before the Button lookup, so they need no Button; any
	// other object must have one, and a non-interactable one plays the locked sound.
	if (goname == "Textbox"){
		sccp.play(snd_bigbuttonselect, 100, 0);
	} else if (goname == "Return"){
		sccp.play(snd_buttonselect, 100, 0);
	} else if (go.GetComponent<UnityEngine.UI.Button>().interactable) {
		sccp.play(snd_buttonselect, 100, 0);
	} else {
		sccp.play(snd_buttonlocked, 100, 0);
	}
}

public void changecolor_pressed(GameObject colorof) {
	// Colours come from the Button of the label's parent.
	ColorBlock colors = colorof.transform.parent.GetComponent<Button>().colors;
	colorof.GetComponent<Text>().color = colors.pressedColor;
}
public void changecolor_normal(GameObject colorof) {
	ColorBlock colors = colorof.transform.parent.GetComponent<Button>().colors;
	colorof.GetComponent<Text>().color = colors.normalColor;
}

}
