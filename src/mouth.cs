/*
 * Plays a random talk sound of the chosen mood through the sndcontrol on the "scripts" object.
 */
using System;
using UnityEngine;

[Serializable]
public class mouth : MonoBehaviour
{
   public AudioClip talk_basic1;

   public AudioClip talk_basic2;

   public AudioClip talk_mad1;

   public AudioClip talk_mad2;

   public AudioClip talk_happy1;

   public AudioClip talk_happy2;

   public virtual void basic_talk()
   {
      talky(talk_basic1, talk_basic2);
   }

   public virtual void mad_talk()
   {
      talky(talk_mad1, talk_mad2);
   }

   public virtual void happy_talk()
   {
      talky(talk_happy1, talk_happy2);
   }

   public virtual void talky(AudioClip snd1, AudioClip snd2)
   {
      // Range(0, 10) yields 0 to 9, so volume runs from 43 to 70 in steps of 3, and the clip is
      // snd1 or snd2 with even odds.
      System.Int32 vol = 40 + (UnityEngine.Random.Range(0, 10) + 1) * 3;
      AudioClip clip = ((UnityEngine.Random.Range(0, 2) != 0) ? snd1 : snd2);
      sndcontrol snd = GameObject.Find("scripts").GetComponent<sndcontrol>();
      snd.play(clip, vol, 0);
   }
}
