/*
 * Watches typed text for trigger words. Each frame with text input appends that text to a log,
 * checks each word in testing against the end of the log, and runs the matching word's action. The
 * "f" and digit actions last until their key is released, so they record key codes that Update
 * watches for release. keyreleaser then undoes the action and clears those codes.
 */
using System;
using UnityEngine;

[Serializable]
public class keylogger : MonoBehaviour
{
   public System.String[] testing;

   /// <summary>
   /// Candidates for "tender"; the topmost one under the mouse names the scene.
   /// </summary>
   public GameObject[] tenders;

   private System.String lastkey;

   private KeyCode lastkeycode;

   private KeyCode lastkeycode2;

   [NonSerialized]
   private static System.String keylog = string.Empty;

   public keylogger()
   {
      lastkeycode = KeyCode.None;
      lastkeycode2 = KeyCode.None;
   }

   public virtual void Update()
   {
      if (!string.IsNullOrEmpty(Input.inputString))
      {
         updatekeylog();
      }
      // These key codes are set only by the "f" and digit actions.
      if (Input.GetKeyUp(lastkeycode) || Input.GetKeyUp(lastkeycode2))
      {
         keyreleaser();
      }
   }

   public virtual void updatekeylog()
   {
      keylog = keylog + "" + Input.inputString;
      foreach (System.String word in testing)
      {
         if (keylogcheck(word) > 0)
         {
            keylogresult(word);
         }
      }
   }

   /// <summary>
   /// Returns 1 when keylog ends with txt and 0 otherwise. For example, "xxtrainer" matches
   /// "trainer", and the word matches again only when it is typed again.
   /// </summary>
   public virtual System.Int32 keylogcheck(System.String txt)
   {
      if (txt.Length > keylog.Length)
      {
         return 0;
      }
      for (System.Int32 i = 0; i < txt.Length; i++)
      {
         if (keylog[keylog.Length - txt.Length + i] != txt[i])
         {
            return 0;
         }
      }
      return 1;
   }

   /// <summary>
   /// The save words write menu.prog to the same "Levels" array that getsaves edits. "trainer"
   /// zeroes only entry 11, while "password123" zeroes all twelve.
   /// </summary>
   public virtual void keylogresult(System.String txt)
   {
      GameObject obj = null;
      anims anim = GetComponent<anims>();
      if (txt == "wortheverypenny")
      {
         Steamworks.SteamUserStats.SetAchievement("pay2win");
         Steamworks.SteamUserStats.StoreStats();
      }
      else if (txt == "trainer" || txt == "resetsave" || txt == "password123")
      {
         scenarios_mainmenu menu = GetComponent<scenarios_mainmenu>();
         if (txt == "trainer")
         {
            menu.prog[11] = 0;
         }
         else if (txt == "resetsave")
         {
            menu.prog = new Int32[12] { 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 2 };
         }
         else
         {
            menu.prog = new Int32[12];
         }
         PlayerPrefsX.SetIntArray("Levels", menu.prog);
         PlayerPrefs.Save();
         if (txt == "trainer")
         {
            menu.dressmc("_leper");
         }
         else
         {
            menu.regionorder();
         }
      }
      else if (txt == "tender")
      {
         eyesfollowmouse eyes = GetComponent<eyesfollowmouse>();
         obj = eyes.shapeflag(tenders);
         if (obj)
         {
            Application.LoadLevel("sex_" + obj.name.ToLower());
         }
      }
      else if (txt == "f")
      {
         obj = GameObject.Find("pressf/pressf_bg");
         obj.GetComponent<SpriteRenderer>().enabled = true;
         obj = GameObject.Find("pressf/pressf_shadow");
         obj.GetComponent<SpriteRenderer>().enabled = true;
         obj = GameObject.Find("pressf/pressf_hand");
         obj.GetComponent<SpriteRenderer>().enabled = true;
         lastkey = "f";
         lastkeycode = KeyCode.F;
         lastkeycode2 = KeyCode.F;
      }
      else if (txt == "1")
      {
         obj = GameObject.Find("LEPER/mouth");
         anim.gotoAndPlay(obj, "basic talk");
         lastkey = "1";
         // Both the keypad key and the top-row key are recorded, so releasing either one ends the
         // talk.
         lastkeycode = KeyCode.Keypad1;
         lastkeycode2 = KeyCode.Alpha1;
      }
      else if (txt == "2")
      {
         obj = GameObject.Find("LEPER/mouth");
         anim.gotoAndPlay(obj, "happy talk");
         lastkey = "2";
         lastkeycode = KeyCode.Keypad2;
         lastkeycode2 = KeyCode.Alpha2;
      }
      else if (txt == "3")
      {
         obj = GameObject.Find("LEPER/mouth");
         anim.gotoAndPlay(obj, "mad talk");
         lastkey = "3";
         lastkeycode = KeyCode.Keypad3;
         lastkeycode2 = KeyCode.Alpha3;
      }
   }

   /// <summary>
   /// Clearing the key codes makes this run only once per press.
   /// </summary>
   public virtual void keyreleaser()
   {
      GameObject obj = null;
      anims anim = GetComponent<anims>();
      if (lastkey == "f")
      {
         obj = GameObject.Find("pressf/pressf_bg");
         obj.GetComponent<SpriteRenderer>().enabled = false;
         obj = GameObject.Find("pressf/pressf_shadow");
         obj.GetComponent<SpriteRenderer>().enabled = false;
         obj = GameObject.Find("pressf/pressf_hand");
         obj.GetComponent<SpriteRenderer>().enabled = false;
      }
      else if (lastkey == "1")
      {
         obj = GameObject.Find("LEPER/mouth");
         anim.gotoAndPlay(obj, "basic");
      }
      else if (lastkey == "2")
      {
         obj = GameObject.Find("LEPER/mouth");
         anim.gotoAndPlay(obj, "happy");
      }
      else if (lastkey == "3")
      {
         obj = GameObject.Find("LEPER/mouth");
         anim.gotoAndPlay(obj, "mad");
      }
      lastkeycode = KeyCode.None;
      lastkeycode2 = KeyCode.None;
   }
}
