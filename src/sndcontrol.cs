/*
 * Plays UI sounds, one persistent GameObject with an AudioSource per clip name. These objects are
 * cached in a Hash taken from the sibling anims component's retainer. play creates the object on
 * first use and reuses it afterwards. stop and stopall only look up existing entries. hoversnd
 * maps hovered object names to the two assigned clips.
 */
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
[System.Serializable]
public class sndcontrol : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// vol is a percentage mapped to AudioSource volume; for example, vol 50 gives 0.5. Any nonzero
    /// loop makes the sound repeat.
    /// </summary>
    public virtual void play(UnityEngine.AudioClip clip, int vol, int loop) 
    {
        anims pf = this.GetComponent<anims>();
        Hash sounds = pf.retainer().snds;
        UnityEngine.AudioSource src = null;
        UnityEngine.GameObject asgo = null;
        // The cache is keyed by clip name, so a missing key reads as null and is treated as false.
        // A different clip with an already cached name plays the clip stored when that entry was
        // created.
        if (RuntimeServices.ToBool(sounds[clip.name])) 
        {
            asgo = (UnityEngine.GameObject) sounds[clip.name];
            src = asgo.GetComponent<UnityEngine.AudioSource>();
        }
        else
        {
            asgo = new UnityEngine.GameObject(clip.name);
            sounds[clip.name] = asgo;
            asgo.transform.position = UnityEngine.Camera.main.transform.position;
            src = asgo.AddComponent<UnityEngine.AudioSource>();
            src.clip = clip;
            // Keeps the source alive across scene loads so the cached entry stays valid.
            UnityEngine.Object.DontDestroyOnLoad(asgo);
        }
        // Stopping first makes a repeated play restart from the beginning.
        src.Stop();
        src.loop = loop != 0;
        src.volume = vol / 100.0f;
        src.Play();
    }
    
    public virtual void stop(UnityEngine.AudioClip clip) 
    {
        anims pf = this.GetComponent<anims>();
        Hash sounds = pf.retainer().snds;
        // Clips never played have no entry, and stop does nothing for them.
        if (!RuntimeServices.ToBool(sounds[clip.name])) return;
        UnityEngine.GameObject asgo = (UnityEngine.GameObject) sounds[clip.name];
        UnityEngine.AudioSource src = asgo.GetComponent<UnityEngine.AudioSource>();
        src.Stop();
    }
    
    public virtual void stopall() 
    {
        anims pf = this.GetComponent<anims>();
        Hash sounds = pf.retainer().snds;
        foreach (DictionaryEntry entry in sounds) 
        {
            UnityEngine.GameObject asgo = (UnityEngine.GameObject) entry.Value;
            UnityEngine.AudioSource src = asgo.GetComponent<UnityEngine.AudioSource>();
            src.Stop();
        }
    }
    
    public UnityEngine.AudioClip snd_bigbuttonselect;
    
    public UnityEngine.AudioClip snd_buttonselect;
    
    public virtual void hoversnd(UnityEngine.GameObject go) 
    {
        // Names other than these two play nothing.
        switch (go.name) {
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
}
