/*
 * A trigger volume that spawns splash effects where tagged objects enter. Objects tagged enemy,
 * crate, mCrate or Player get one splash at their x and z, at this object's height plus yPosAdd.
 * When checkImpactSpeed is set, only objects with a CharacterController moving down faster than 2
 * units per second get the splash. Objects tagged tntB get the normal splash and, 0.7 seconds
 * later, bigSplash at the same point.
 */
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[System.Serializable]
public class waterKiller : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject splash;
    public UnityEngine.GameObject bigSplash;
    public float yPosAdd;
    public bool checkImpactSpeed;
    
    public waterKiller()
    {
        yPosAdd = 5.25f;
    }
    
    public virtual void OnTriggerEnter(UnityEngine.Collider @object)
    {
        if (@object.tag == "enemy" || @object.tag == "crate" || @object.tag == "mCrate" || @object.tag == "Player")
        {
            if (checkImpactSpeed)
            {
                UnityEngine.CharacterController chController;
                chController = ((UnityEngine.CharacterController) @object.GetComponent(typeof(UnityEngine.CharacterController)));
                if (chController)
                {
                    // A y velocity below -2 means falling faster than 2 units per second. With the
                    // check on, colliders without a CharacterController never splash.
                    if (chController.velocity.y < -2)
                    {
                        doSplash(@object);
                    }
                }
            }
            else
            {
                doSplash(@object);
            }
        }
        if (@object.tag == "tntB")
        {
            StartCoroutine(doBigSplash(@object));
        }
    }
    
    private void doSplash(UnityEngine.Collider @object)
    {
        UnityEngine.Vector3 pos;
        pos = new UnityEngine.Vector3();
        pos.x = @object.transform.position.x;
        pos.z = @object.transform.position.z;
        // The height comes from this trigger, not the entering object, so every splash sits at the
        // same level: by default 5.25 above this transform.
        pos.y = transform.position.y + yPosAdd;
        UnityEngine.Object.Instantiate(splash, pos, UnityEngine.Quaternion.identity);
    }
    
    private IEnumerator doBigSplash(UnityEngine.Collider @object)
    {
        UnityEngine.Vector3 pos;
        pos = new UnityEngine.Vector3();
        pos.x = @object.transform.position.x;
        pos.z = @object.transform.position.z;
        pos.y = transform.position.y + yPosAdd;
        UnityEngine.Object.Instantiate(splash, pos, UnityEngine.Quaternion.identity);
        // pos was computed before the wait, so bigSplash appears where the object entered even if
        // it has since moved or been destroyed.
        yield return new UnityEngine.WaitForSeconds(0.7f);
        UnityEngine.Object.Instantiate(bigSplash, pos, UnityEngine.Quaternion.identity);
    }
    
    public virtual void Main()
    {
    }
}
