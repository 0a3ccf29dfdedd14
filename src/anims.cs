/*
 * Shared helpers for playing animator states and for finding or creating the one persistent
 * retaininfo holder.
 */
using UnityEngine;

public class anims : MonoBehaviour {

	//activates object, plays selected animation to get there
	public void gotoAndPlay(GameObject go, string play) {
		if (!go.activeSelf) {
			go.SetActive(true);
		}
		go.GetComponent<Animator>().Play(play);
	}

	public retaininfo retainer() {
		GameObject a = null;
		a = GameObject.Find("retain info");
		retaininfo rf;
		if (a) {
			rf = a.GetComponent<retaininfo>();
		} else {
			// Created only when no object has this name, and kept across scene loads so later
			// scenes find and reuse it.
			a = new GameObject("retain info");
			DontDestroyOnLoad(a);
			a.AddComponent<retaininfo>();
			rf = a.GetComponent<retaininfo>();
		}
		return rf;
	}
}
