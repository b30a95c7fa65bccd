/*
 * Plays named animations, each chosen from a set of clip variants. Awake indexes each animClass by
 * animName in htAnims and applies its speed to every clip state that exists. When an event name is
 * set, it adds an AnimationEvent to one variant's clip; the inspector array is dropped afterwards.
 * The play, blend and queue methods each pick a random variant and record the name in
 * lastAnimation; they do nothing while lockAnimation is set or the name is unknown.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Places the event on variant animVariation, at time given as a fraction of clip length.
/// </summary>
[System.Serializable]
public class animEvent
{
    public int animVariation;
    public string functionName;
    public float time;
}

[System.Serializable]
public class animClass
{
    public string animName;
    public float blendSpeed;
    public float animSpeed = 1.0f;
    public animEvent @event;
    public string[] anims;
}

[System.Serializable]
public class animationManager : MonoBehaviour
{
    public Animation animObject;

    public bool lockAnimation;

    public string lastAnimation;

    public animClass[] enterAnims;
    private Hashtable htAnims;

    public void Awake()
    {
        htAnims = new Hashtable();

        foreach(animClass x in enterAnims)
        {
            // Hashtable.Add throws on a duplicate animName.
            htAnims.Add(x.animName, x);

            for(int y=0;y<x.anims.Length;y++)
            {
                if(x.animSpeed == 0)
                    x.animSpeed = 1.0f;
                // The Animation indexer yields null for a missing clip name, so such states are
                // skipped.
                if(animObject[x.anims[y]])
                    animObject[x.anims[y]].speed = x.animSpeed;
            }
            if(x.@event.functionName != string.Empty)
                createEvent(x);
        }
        enterAnims = null;
    }

    private void createEvent(animClass anim)
    {
        AnimationEvent ev = new AnimationEvent();
        ev.functionName = "forwardEvent";
        ev.stringParameter = anim.@event.functionName;
        // A 2 s clip with time 0.5 gets the event at 1 s; the event calls forwardEvent with the
        // stored name as its string.
        ev.time = animObject[anim.anims[anim.@event.animVariation]].clip.length*anim.@event.time;

        animObject[anim.anims[anim.@event.animVariation]].clip.AddEvent(ev);
    }

    public void playAnimation(string aName)
    {
        if(!lockAnimation)
        {
            if(htAnims.ContainsKey(aName))
            {
                animClass tmpAnim = new animClass();
                tmpAnim = (animClass)htAnims[aName];

                // Integer Random.Range excludes the upper bound, giving an index from 0 to
                // Length-1.
                int rndAnim = Random.Range(0,(tmpAnim.anims.Length));
                animObject.CrossFade(tmpAnim.anims[rndAnim],tmpAnim.blendSpeed);
                lastAnimation=aName;
            }
        }
    }

    public void blendAnimation(string aName)
    {
        if(!lockAnimation)
        {
            if(htAnims.ContainsKey(aName))
            {
                animClass tmpAnim = new animClass();
                tmpAnim = (animClass)htAnims[aName];

                int rndAnim = Random.Range(0,(tmpAnim.anims.Length));
                // Blends the variant to full weight over 0.05 s without fading out other
                // animations.
                animObject.Blend(tmpAnim.anims[rndAnim],1.0f, 0.05f);
                lastAnimation=aName;
            }
        }
    }

    public void queueAnimation(string aName)
    {
        if(!lockAnimation)
        {
            if(htAnims.ContainsKey(aName))
            {
                animClass tmpAnim = new animClass();
                tmpAnim = (animClass)htAnims[aName];

                int rndAnim = Random.Range(0,(tmpAnim.anims.Length));
                animObject.CrossFadeQueued(tmpAnim.anims[rndAnim],tmpAnim.blendSpeed);
                lastAnimation=aName;
            }
        }
    }
}
