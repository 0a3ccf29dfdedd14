using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class getsaves : MonoBehaviour
{
   public Hash regionFlags;

   public getsaves()
   {
      regionFlags = new Hash();
   }

   /// <summary>
   /// Sets flags only for the four known region codes. Any other or missing value adds none, and
   /// existing flags are never cleared.
   /// </summary>
   public virtual void getregion()
   {
      System.String rgn = PlayerPrefs.GetString("Region");
      if (rgn == "jpn")
      {
         ((Hashtable)regionFlags)["cleavage"] = 1;
         ((Hashtable)regionFlags)["censorface"] = 1;
      }
      else if (rgn == "cn")
      {
         ((Hashtable)regionFlags)["censorf"] = 1;
         ((Hashtable)regionFlags)["censorm"] = 1;
      }
      else if (rgn == "usa")
      {
         ((Hashtable)regionFlags)["censorf"] = 1;
      }
      else if (rgn == "aus")
      {
         ((Hashtable)regionFlags)["censorm"] = 1;
         ((Hashtable)regionFlags)["bogan"] = 1;
      }
   }

   /// <summary>
   /// Marks level lvl as 0. The stored array must already be longer than lvl, or this throws.
   /// </summary>
   public virtual void saveprogress(System.Int32 lvl)
   {
      System.Int32[] array = PlayerPrefsX.GetIntArray("Levels");
      array[lvl] = 0;
      PlayerPrefsX.SetIntArray("Levels", array);
      PlayerPrefs.Save();
   }
}
