/*
 * When a Player-tagged collider enters the trigger, the object sets flyAway, plays the root
 * animation and schedules its own destruction. From then on, each physics step swaps which of two
 * child objects is active and shifts the object by flightDirection. The flag stops later player
 * contacts from restarting this.
 */
using UnityEngine;

[System.Serializable]
public class JaldeliaDynamit : MonoBehaviour
{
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
        anim1.active = true;
        anim2.active = false;
        flyAway = false;
    }

    public virtual void OnTriggerEnter (Collider @object)
    {
        if (@object.gameObject.tag == "Player" && !flyAway) {
            if (rootAnim != null)
                rootAnim.animation.Play ();
            flyAway = true;
            Destroy (gameObject, destroyAfterSeconds);
        }

    }

    public virtual void FixedUpdate ()
    {
        bool result1 = true;

        // The offset is applied once per fixed step and is not scaled by time, so flight speed
        // follows the physics rate.
        if (anim1 && anim2 && flyAway == result1) {
            if (anim1.active == result1) {
                anim1.active = false;
                anim2.active = true;
            } else {
                anim1.active = true;
                anim2.active = false;
            }

            transform.position += flightDirection;
        }
    }
}
