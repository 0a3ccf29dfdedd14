using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
/// <summary>
/// Keeps one persistent audio source per clip name in a shared table, so replaying a clip reuses
/// its source rather than creating another.
/// </summary>
[System.Serializable]
public class sndcontrol : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Volume is a percentage: 100 gives full volume and 50 gives 0.5. Any nonzero loop value makes
    /// the clip repeat.
    /// </summary>
    public virtual void play(UnityEngine.AudioClip clip, int vol, int loop) 
    {
        anims pf = this.GetComponent<anims>();
        Hash sounds = pf.retainer().snds;
        UnityEngine.AudioSource src = null;
        UnityEngine.GameObject asgo = null;
        // Clips are keyed by name, so two different clips with the same name share one source, and
        // it keeps playing whichever clip was stored first.
        if (RuntimeServices.ToBool(sounds[((UnityEngine.Object) clip).name])) 
        {
            System.Object @__item_1 = sounds[((UnityEngine.Object) clip).name];
            { 
                if (!(@__item_1 is UnityEngine.GameObject)) @__item_1 = RuntimeServices.Coerce(@__item_1, typeof(UnityEngine.GameObject));
                asgo = ((UnityEngine.GameObject) @__item_1);
            }
            src = asgo.GetComponent<UnityEngine.AudioSource>();
        }
        else
        {
            asgo = new UnityEngine.GameObject(((UnityEngine.Object) clip).name);
            sounds[((UnityEngine.Object) clip).name] = asgo;
            // The source is placed at the main camera's position as it stands now. It does not
            // follow the camera afterwards.
            asgo.transform.position = UnityEngine.Camera.main.transform.position;
            src = ((UnityEngine.AudioSource) (asgo.AddComponent(typeof(UnityEngine.AudioSource))));
            src.clip = clip;
            // The source outlives scene loads, so the table entry stays valid across scenes.
            UnityEngine.Object.DontDestroyOnLoad(((UnityEngine.Object) asgo));
        }
        // Stopping first makes a repeat call restart the clip from the beginning instead of
        // layering a second copy over it.
        src.Stop();
        src.loop = loop != 0;
        src.volume = vol / 100.0f;
        src.Play();
    }
    
    public virtual void stop(UnityEngine.AudioClip clip) 
    {
        anims pf = this.GetComponent<anims>();
        Hash sounds = pf.retainer().snds;
        // A clip that has never been played has no entry, so there is nothing to stop.
        if (!RuntimeServices.ToBool(sounds[((UnityEngine.Object) clip).name])) return;
        System.Object @__item_2 = sounds[((UnityEngine.Object) clip).name];
        { 
            if (!(@__item_2 is UnityEngine.GameObject)) @__item_2 = RuntimeServices.Coerce(@__item_2, typeof(UnityEngine.GameObject));
            UnityEngine.GameObject asgo = ((UnityEngine.GameObject) @__item_2);
            UnityEngine.AudioSource src = asgo.GetComponent<UnityEngine.AudioSource>();
            src.Stop();
        }
    }
    
    /// <summary>
    /// Stops every source created so far. The sources stay in the table so later calls to play can
    /// reuse them.
    /// </summary>
    public virtual void stopall() 
    {
        anims pf = this.GetComponent<anims>();
        Hash sounds = pf.retainer().snds;
        
        IEnumerator it = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(sounds);
        while (it.MoveNext()) 
        {
            System.Collections.DictionaryEntry entry = ((System.Collections.DictionaryEntry) it.Current);
            System.Object @__item_3 = entry.Value;
            { 
                if (!(@__item_3 is UnityEngine.GameObject)) @__item_3 = RuntimeServices.Coerce(@__item_3, typeof(UnityEngine.GameObject));
                UnityEngine.GameObject asgo = ((UnityEngine.GameObject) @__item_3);
                UnityScript.Lang.UnityRuntimeServices.Update(it, entry);
                UnityEngine.AudioSource src = asgo.GetComponent<UnityEngine.AudioSource>();
                src.Stop();
            }
        }
    }
    
    public UnityEngine.AudioClip snd_bigbuttonselect;
    
    public UnityEngine.AudioClip snd_buttonselect;
    
    /// <summary>
    /// Only objects named "Textbox" or "Return" make a sound. Any other name is silently ignored.
    /// </summary>
    public virtual void hoversnd(UnityEngine.GameObject go) 
    {
        string __switch1 = ((UnityEngine.Object) go).name;
        switch (__switch1) {
            case "Textbox": 
            {
                play(snd_bigbuttonselect, 100, 0);
                break;
            }
            case "Return": 
            {
                play(snd_buttonselect, 100, 0);
                break;
            }
        }
    }
    
    public virtual void Main() 
    {
    }
}
