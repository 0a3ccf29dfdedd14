/*
 * Drives eye and eyelid motion for 2D characters through numbered slots, one per entry in anims,
 * whose tween state lives in animsp under keys like "3_timeend". Each Update first reacts to mouse
 * movement and then advances every active slot. Mouse movement retargets the mouse-following eyes,
 * which fill the first slots, and, when testingnow is set, also hit-tests views and casts vision
 * rays. Every other slot is found by its hierarchy path, so eyestart must run before addanim,
 * eyelidanim or eyelidintedit. seteyelids and seteyelidsflip must run before any eyelid scale is
 * applied.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class eyesfollowmouse : MonoBehaviour
{
   /// <summary>
   /// An object's index here is its slot number in animsp; eyestart overwrites the first
   /// mouseeyes.Length entries with the mouse eyes.
   /// </summary>
   public GameObject[] anims;

   /// <summary>
   /// Per-slot state keyed "slot_field" (posstart, posend, timestart, timeend, eyeline, tween,
   /// sclstart, sclend), plus hierarchy path to slot number; a null timeend marks an idle slot.
   /// </summary>
   private Hash animsp;

   public GameObject[] mouseeyes;

   /// <summary>
   /// Maps "i_center" to mouse eye i's parent, the space the mouse is measured in.
   /// </summary>
   private Hash mouseeyesp;

   private Vector3 lastmouse;

   public bool testingnow;

   /// <summary>
   /// Parallel to mouseeyes: the maximum offset, glide seconds and mirror flag for each mouse eye.
   /// </summary>
   public float[] eyesmax;

   public float[] eyespd;

   public bool[] eyesinvert;

   public GameObject[] views;

   public GameObject[] origins;

   public LayerMask circles;

   /// <summary>
   /// Last "target_dist" request per eye path, so repeating the same request doesn't restart the
   /// glide.
   /// </summary>
   public Hash npceyeanim;

   /// <summary>
   /// Eyeline anchor and full lid height for non-negative lid scales; the _flip pair serves
   /// negative scales.
   /// </summary>
   private float eyelidstart;

   private float eyelidmaxh;

   private float eyelidstart_flip;

   private float eyelidmaxh_flip;

   public eyesfollowmouse()
   {
      animsp = new Hash();
      mouseeyesp = new Hash();
      npceyeanim = new Hash();
   }

   public virtual System.Boolean booler(System.Boolean ret)
   {
      return ret;
   }

   public virtual System.Int32 inter(System.Int32 ret)
   {
      return ret;
   }

   public virtual Vector3 vecter(Vector3 ret)
   {
      return ret;
   }

   public virtual System.Single floater(System.Single ret)
   {
      return ret;
   }

   public virtual GameObject gober(GameObject ret)
   {
      return ret;
   }

   public virtual System.String stringer(System.String ret)
   {
      return ret;
   }

   /// <summary>
   /// Eyelid slots (those with a stored eyeline) interpolate the lid scale with their own tween,
   /// while other slots lerp local position with the "out" ease. Once time passes timeend, the
   /// exact end value is applied and timeend is cleared, which makes the slot idle.
   /// </summary>
   public virtual void moveanims()
   {
      float now = Time.time;
      for (int i = 0; i < anims.Length; i++)
      {
         if (animsp[i + "_timeend"] == null)
         {
            continue;
         }
         float timeEnd = floater(Convert.ToSingle(animsp[i + "_timeend"]));
         if (RuntimeServices.ToBool(animsp[i + "_eyeline"]))
         {
            GameObject eyeline = gober((GameObject)animsp[i + "_eyeline"]);
            if (now > timeEnd)
            {
               eyelid(gober(anims[i]), eyeline, floater(Convert.ToSingle(animsp[i + "_sclend"])));
               animsp[i + "_timeend"] = null;
            }
            else
            {
               float sclStart = floater(Convert.ToSingle(animsp[i + "_sclstart"]));
               float sclEnd = floater(Convert.ToSingle(animsp[i + "_sclend"]));
               float progress = ComputePercent(Convert.ToSingle(animsp[i + "_timestart"]), timeEnd, (string)animsp[i + "_tween"]);
               eyelid(gober(anims[i]), eyeline, sclStart + progress * (sclEnd - sclStart));
            }
         }
         else if (now > timeEnd)
         {
            gober(anims[i]).transform.localPosition = vecter((Vector3)animsp[i + "_posend"]);
            animsp[i + "_timeend"] = null;
         }
         else
         {
            Vector3 posStart = vecter((Vector3)animsp[i + "_posstart"]);
            Vector3 posEnd = vecter((Vector3)animsp[i + "_posend"]);
            float progress = ComputePercent(Convert.ToSingle(animsp[i + "_timestart"]), timeEnd, "out");
            gober(anims[i]).transform.localPosition = Vector3.Lerp(posStart, posEnd, progress);
         }
      }
   }

   /// <summary>
   /// Linear progress stops at 1 after endTime and is then eased: in gives p², out gives 1-(1-p)²,
   /// smooth gives 3p²-2p³, and any other tween stays linear. For start 1.0, end 1.5 and time 1.25,
   /// p is 0.5, giving 0.25, 0.75 and 0.5.
   /// </summary>
   public virtual System.Single ComputePercent(System.Single startTime, System.Single endTime, System.String tween)
   {
      System.Single now = Time.time;
      System.Single clamped = ((now < endTime) ? now : endTime);
      System.Single percent = (clamped - startTime) / (endTime - startTime);
      if (tween == "in")
      {
         percent = acceleration(percent);
      }
      else if (tween == "out")
      {
         percent = deceleration(percent);
      }
      else if (tween == "smooth")
      {
         percent = smoothstep(percent);
      }
      return Mathf.Abs(percent);
   }

   public virtual System.Single deceleration(System.Single perc)
   {
      return 1f - Mathf.Pow(1f - perc, 2);
   }

   public virtual System.Single acceleration(System.Single perc)
   {
      return Mathf.Pow(perc, 2);
   }

   public virtual System.Single smoothstep(System.Single perc)
   {
      return Mathf.Pow(perc, 2) * (float)(3 - 2 * perc);
   }

   /// <summary>
   /// The target is goe as seen in gos's local space, flattened to XY and capped at dist/28 units,
   /// and it keeps go's own z. For example, dist 14 caps the offset at 0.5, and ms 250 makes the
   /// glide last 0.25 seconds.
   /// </summary>
   public virtual void addanim(GameObject go, GameObject gos, GameObject goe, System.Int32 ms, System.Single dist)
   {
      int index = inter(Convert.ToInt32(animsp[pather(go.transform)]));
      Vector3 vector = gos.transform.InverseTransformPoint(goe.transform.position);
      vector.z = 0f;
      vector = Vector3.ClampMagnitude(vector, dist / 28f);
      vector.z = go.transform.localPosition.z;
      animsp[index + "_posend"] = vector;
      animsp[index + "_posstart"] = go.transform.localPosition;
      System.Single now = Time.time;
      animsp[index + "_timestart"] = now;
      animsp[index + "_timeend"] = now + floater(ms / 1000f);
   }

   public virtual void Update()
   {
      mousemovement();
      moveanims();
   }

   /// <summary>
   /// Nothing happens while the ray origin is unchanged. lastmouse is stored before mousemoveupdate
   /// because that method reads it.
   /// </summary>
   public virtual void mousemovement()
   {
      Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
      Vector3 origin = ray.origin;
      if (origin == lastmouse)
      {
         return;
      }
      if (testingnow)
      {
         hittestviews();
         visioncone();
      }
      lastmouse = origin;
      mousemoveupdate();
   }

   public virtual System.Single getmousexy(System.Boolean x)
   {
      return x ? lastmouse.x : lastmouse.y;
   }

   /// <summary>
   /// Each eye aims at the mouse in its parent's space, mirrored when eyesinvert is set and capped
   /// at eyesmax. Starting 0.01 s in the past keeps the duration nonzero. An idle eye gets timeend
   /// equal to now, so its progress is already 1 and it snaps, while an eye still gliding eases
   /// over eyespd seconds.
   /// </summary>
   public virtual void mousemoveupdate()
   {
      System.Single now = Time.time;
      Vector3 vector = default(Vector3);
      for (System.Int32 i = 0; i < mouseeyes.Length; i++)
      {
         vector = gober((GameObject)mouseeyesp[i + "_center"]).transform.InverseTransformPoint(lastmouse);
         vector.z = 0;
         if (eyesinvert[i])
         {
            vector = -vector;
         }
         animsp[i + "_posend"] = Vector3.ClampMagnitude(vector, eyesmax[i]);
         animsp[i + "_posstart"] = mouseeyes[i].transform.localPosition;
         animsp[i + "_timestart"] = now - 0.01f;
         animsp[i + "_timeend"] = ((!Convert.ToBoolean(animsp[i + "_timeend"])) ? now : (now + eyespd[i]));
      }
   }

   public virtual void addeye(System.Int32 i)
   {
      GameObject eye = mouseeyes[i];
      mouseeyesp[i + "_center"] = eye.transform.parent.gameObject;
      anims[i] = eye;
   }

   /// <summary>
   /// Registering every non-mouse anim's path lets the path-based methods find its slot.
   /// </summary>
   public virtual void eyestart()
   {
      for (System.Int32 i = 0; i < anims.Length; i++)
      {
         if (i < mouseeyes.Length)
         {
            addeye(i);
         }
         else
         {
            GameObject anim = anims[i];
            animsp[pather(anim.transform)] = i;
         }
      }
   }

   /// <summary>
   /// For eye under eyeL under npc this returns "npc/eyeL/eye", the path form GameObject.Find
   /// accepts.
   /// </summary>
   public virtual System.String pather(Transform tran)
   {
      System.String path = tran.name;
      while (tran.parent != null)
      {
         tran = tran.parent;
         path = tran.name + "/" + path;
      }
      return path;
   }

   public virtual void hittestviews()
   {
      GameObject view = shapeflag(views);
      scenarios_reuse reuse = GetComponent<scenarios_reuse>();
      reuse.changegaze(view ? view.name : "none");
   }

   /// <summary>
   /// Among active candidates whose Collider2D holds the mouse point, the lowest z wins. A topZ of
   /// 0 counts as no hit yet, so a hit at z 0 can be replaced by a later one. Every active
   /// candidate needs a Collider2D.
   /// </summary>
   public virtual GameObject shapeflag(GameObject[] testing)
   {
      Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
      Vector2 point = ray.origin;
      GameObject result = null;
      float topZ = 0f;
      foreach (GameObject candidate in testing)
      {
         if (!candidate.activeSelf)
         {
            continue;
         }
         if (candidate.GetComponent<Collider2D>().OverlapPoint(point))
         {
            if (topZ != 0f && topZ <= candidate.transform.position.z)
            {
               continue;
            }
            topZ = candidate.transform.position.z;
            result = candidate;
         }
      }
      return result;
   }

   /// <summary>
   /// From each origin, rays of length 20 cast toward and away from the mouse on the circles layers
   /// record keys "origin_collider" and "origin_collider_invert".
   /// </summary>
   public virtual void visioncone()
   {
      scenarios_reuse reuse = GetComponent<scenarios_reuse>();
      reuse.currenthits = new Hash();
      Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
      Vector2 mousePoint = ray.origin;
      foreach (GameObject origin in origins)
      {
         Vector2 start = origin.transform.position;
         RaycastHit2D[] hits = Physics2D.RaycastAll(start, mousePoint - start, 20f, circles.value);
         foreach (RaycastHit2D hit in hits)
         {
            reuse.currenthits[origin.name + "_" + hit.collider.name] = 1;
         }
         hits = Physics2D.RaycastAll(start, start - mousePoint, 20f, circles.value);
         foreach (RaycastHit2D hit in hits)
         {
            reuse.currenthits[origin.name + "_" + hit.collider.name + "_invert"] = 1;
         }
      }
   }

   /// <summary>
   /// txt is "npc,left,right" with at least two commas. The name is uppercased and each non-empty
   /// side is sent to that eye; "npc,up_14_300," moves only NPC/eyeL.
   /// </summary>
   public virtual void npc_botheyes(System.String txt)
   {
      System.String[] parts = txt.Split(new Char[1] { ',' });
      System.String npc = stringer(parts[0]).ToUpper();
      if (parts[1] != string.Empty)
      {
         npc_eyes(npc + "/eyeL", parts[1]);
      }
      if (parts[2] != string.Empty)
      {
         npc_eyes(npc + "/eyeR", parts[2]);
      }
   }

   /// <summary>
   /// dir is "target_dist_ms": the eye child glides toward lookat/target within its eye object's
   /// space, capped at dist/28, over ms milliseconds. Only target and dist form the repeat key, so
   /// a change in ms alone is ignored.
   /// </summary>
   public virtual void npc_eyes(System.String gofind, System.String dir)
   {
      String[] parts = dir.Split(new Char[1] { '_' });
      String current = parts[0] + "_" + parts[1];
      if (object.Equals(current, npceyeanim[gofind]))
      {
         return;
      }
      npceyeanim[gofind] = current;
      addanim(GameObject.Find(gofind + "/eye"), GameObject.Find(gofind), GameObject.Find("lookat/" + parts[0]), UnityBuiltins.parseInt(parts[2]), UnityBuiltins.parseFloat(parts[1]));
   }

   /// <summary>
   /// The anchor is the lid's local y plus half the scaled eyeline height, and the full lid travel
   /// is the scaled white sprite height.
   /// </summary>
   public virtual void seteyelids(GameObject eyelid, GameObject eyelidwhite, GameObject eyeline)
   {
      eyelidstart = eyelid.transform.localPosition.y;
      eyelidstart += eyeline.GetComponent<SpriteRenderer>().sprite.bounds.extents.y * eyeline.transform.localScale.y;
      eyelidmaxh = eyelidwhite.GetComponent<SpriteRenderer>().sprite.bounds.size.y * eyelidwhite.transform.localScale.y;
   }

   public virtual void seteyelidsflip(GameObject eyelid, GameObject eyelidwhite, GameObject eyeline)
   {
      eyelidstart_flip = eyelid.transform.localPosition.y;
      eyelidstart_flip += eyeline.GetComponent<SpriteRenderer>().sprite.bounds.extents.y * eyeline.transform.localScale.y;
      eyelidmaxh_flip = eyelidwhite.GetComponent<SpriteRenderer>().sprite.bounds.size.y * eyelidwhite.transform.localScale.y;
   }

   /// <summary>
   /// The eyeline moves to anchor minus scale times height. For example, anchor 1, height 2 and
   /// scale 0.5 give 0, and scale -0.5 with equal flip values gives 2.
   /// </summary>
   public virtual void eyelid(GameObject eyelid, GameObject eyeline, System.Single scl)
   {
      Vector3 localScale = eyelid.transform.localScale;
      localScale.y = scl;
      eyelid.transform.localScale = localScale;
      System.Single lineY = ((!(scl >= 0f)) ? (eyelidstart_flip - scl * eyelidmaxh_flip) : (eyelidstart - scl * eyelidmaxh));
      Vector3 localPosition = eyeline.transform.localPosition;
      localPosition.y = lineY;
      eyeline.transform.localPosition = localPosition;
   }

   /// <summary>
   /// Storing the eyeline makes moveanims treat this slot as an eyelid, tweening from the current y
   /// scale to scl.
   /// </summary>
   public virtual void eyelidanim(GameObject eyelid, GameObject eyeline, System.String tween, System.Int32 ms, System.Single scl)
   {
      int index = inter(Convert.ToInt32(animsp[pather(eyelid.transform)]));
      System.Single now = Time.time;
      animsp[index + "_eyeline"] = eyeline;
      animsp[index + "_timestart"] = now;
      animsp[index + "_timeend"] = now + floater(ms / 1000f);
      animsp[index + "_tween"] = tween;
      animsp[index + "_sclstart"] = eyelid.transform.localScale.y;
      animsp[index + "_sclend"] = scl;
   }

   /// <summary>
   /// On a running slot this stores timeend plus intedit under the prop field; prop "timeend" with
   /// 0.5 extends the tween by half a second.
   /// </summary>
   public virtual void eyelidintedit(GameObject eyelid, System.String prop, System.Single intedit)
   {
      int index = inter(Convert.ToInt32(animsp[pather(eyelid.transform)]));
      if (animsp[index + "_timeend"] == null)
      {
         return;
      }
      float timeEnd = floater(Convert.ToSingle(animsp[index + "_timeend"]));
      animsp[index + "_" + prop] = timeEnd + intedit;
   }
}
