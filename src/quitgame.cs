/*
 * Quits the application on any frame while Escape is held.
 */
using System;
using UnityEngine;

[Serializable]
public class quitgame : MonoBehaviour
{
   public virtual void Update()
   {
      if (Input.GetKey("escape"))
      {
         exitgame();
      }
   }

   public virtual void exitgame()
   {
      Application.Quit();
   }
}
