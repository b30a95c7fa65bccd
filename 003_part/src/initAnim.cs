/*
 * Drives an Animation component. Start gives every clip state the same speed and a start time at
 * animOffset times the clip length. For example, an offset of 0.5 on a 2-second clip starts at 1
 * second. initObject reapplies the offset and plays a clip, switchAnim crossfades, and stopAnim
 * stops.
 */
using UnityEngine;

[System.Serializable]
public class initAnim : MonoBehaviour
{
    public Animation anim;

    public float animSpeed;
    public float animOffset;
    public float blendSpeed;

    public string startAnim;

    public initAnim()
    {
        animSpeed = 1.0f;
        blendSpeed = 0.1f;
    }


    public new void Start()
    {
        foreach (AnimationState state in anim)
        {
            state.speed = animSpeed;
            state.time = state.length * animOffset;
        }
    }

    public void resetObject()
    {
    }

    public void initObject()
    {
        foreach (AnimationState state in anim)
        {
            state.time = state.length * animOffset;
        }

        // An empty startAnim falls back to the component's default clip.
        if (startAnim != string.Empty)
            anim.Play(startAnim);
        else
            anim.Play();
    }

    public void switchAnim(string animName)
    {
        anim.CrossFade(animName, blendSpeed);
    }

    public void stopAnim()
    {
        anim.Stop();
    }
}
