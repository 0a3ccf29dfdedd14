/*
 * A field holder with no behaviour of its own; the constructor starts the mouth string empty, both
 * tables empty and awardachievement at "frontlog".
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class retaininfo : MonoBehaviour
{
   public System.String mainmenumouth;

   public System.Boolean mainmenushadow;

   public System.Single eyelidL;

   public System.Single eyelidR;

   public Hash fails;

   public System.Int32 dogcount;

   public Hash snds;

   public System.String awardachievement;

   public retaininfo()
   {
      mainmenumouth = string.Empty;
      fails = new Hash();
      snds = new Hash();
      awardachievement = "frontlog";
   }
}
