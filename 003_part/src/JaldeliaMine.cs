/*
 * Trap that fires on contact with any collider: it shows the first frame, plays the root animation
 * and the root object's sound, and schedules this object's destruction. From then on, each physics
 * step alternates which of the two frame renderers is visible and moves rootObject by
 * flightDirection.
 */
using UnityEngine;


[System.Serializable]
public class JaldeliaMine : MonoBehaviour
{

    public GameObject rootObject;
    public GameObject rootAnim;
    public GameObject anim1;

    public GameObject anim2;

    public int destroyAfterSeconds;
    public Vector3 flightDirection;
    private bool flyAway;
    // Use this for initialization

    public virtual void Start ()
    {
        if (rootAnim != null)
            rootAnim.animation
            .wrapMode = WrapMode.Loop;
        // Both frames start hidden, so nothing shows until the trigger enables anim1.
        anim1.renderer.enabled = false;
        anim2.renderer.enabled = false;
        flyAway = false;
    }

    public virtual void OnTriggerEnter (Collider other)
    {
        // There is no tag check, so any collider sets the trap off, but only the first contact
        // counts.
        if (!flyAway)
        {
            anim1.renderer.enabled = true;
            if (rootAnim != null)
                rootAnim.animation.Play ();
            if (rootObject.audio != null)
                rootObject.audio.Play ();
            flyAway = true;
            Destroy (gameObject, destroyAfterSeconds);
        }
    }

    public virtual void FixedUpdate ()
    {
        bool result1 = true;

        if (flyAway == result1)
        {
            if (anim1.renderer.enabled == result1)
            {
                anim1.renderer.enabled = false;
                anim2.renderer.enabled = true;
            }
            else
            {
                anim1.renderer.enabled = true;
                anim2.renderer.enabled = false;
            }

            // It is rootObject that moves, not this transform, by a fixed offset each physics
            // step.
            rootObject.transform.position += flightDirection;
        }
    }
}
