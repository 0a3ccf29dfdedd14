/*
 * Turns the stored region code into regionFlags, setting a different set of flags to 1 for each
 * known code and none for any other, and zeroes one entry of the stored "Levels" array.
 */
using System;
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

   public virtual void getregion()
   {
      System.String rgn = PlayerPrefs.GetString("Region");
      if (rgn == "jpn")
      {
         regionFlags["cleavage"] = 1;
         regionFlags["censorface"] = 1;
      }
      else if (rgn == "cn")
      {
         regionFlags["censorf"] = 1;
         regionFlags["censorm"] = 1;
      }
      else if (rgn == "usa")
      {
         regionFlags["censorf"] = 1;
      }
      else if (rgn == "aus")
      {
         regionFlags["censorm"] = 1;
         regionFlags["bogan"] = 1;
      }
   }

   /// <summary>
   /// The whole array is read, changed and written back, then saved.
   /// </summary>
   public virtual void saveprogress(System.Int32 lvl)
   {
      System.Int32[] levels = PlayerPrefsX.GetIntArray("Levels");
      levels[lvl] = 0;
      PlayerPrefsX.SetIntArray("Levels", levels);
      PlayerPrefs.Save();
   }
}
