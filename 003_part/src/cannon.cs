/*
 * Spawns a bullet at this transform on fire, optionally aims it above a target, pushes it with a
 * physics force, destroys it after destroyAfter seconds and counts down ammunition. Its fire
 * matches the message name broadcast by boxerAttack.activateAttack.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class cannon : MonoBehaviour {

    public GameObject bullet;
    public String bulletName;
    public float bulletForce;
    public Transform target;
    public float yCorrection;
    public float destroyAfter = 2.5f;
    public int attackAmunition;
    public bool autoLookAt = true;
    
    public virtual void Awake() {
        // Falls back to the object tagged Player when no target is set.
        if (target == null) target = GameObject.FindWithTag("Player").transform;
    }
    
    public virtual void fire() {
        var rt = true;
        var createdBullet = (GameObject) Instantiate(bullet, transform.position, transform.rotation);
        
        if (autoLookAt == rt) {
            // Aims above the target by a quarter of the distance: 8 units away gives an aim point
            // 2 units higher.
            var lookAtTarget = target.position + new Vector3(0, (target.position - transform.position).magnitude / 4, 0);
            createdBullet.transform.LookAt(lookAtTarget);
        }
        if (createdBullet.rigidbody != null) {
            // With autoLookAt the force follows the bullet's new facing, otherwise the cannon's
            // own forward.
            if (autoLookAt == rt) createdBullet.rigidbody.AddForce(createdBullet.transform.forward * bulletForce);
            else createdBullet.rigidbody.AddForce(transform.forward * bulletForce);
        }
        if (bulletName != String.Empty) createdBullet.name = bulletName;
        Destroy(createdBullet, destroyAfter);
        // Goes down by one per shot; fire itself does not check the count.
        attackAmunition--;
    }
    
    public virtual void reload(int reloadCount) {
        attackAmunition += reloadCount;
    }
    
    public virtual void Main() {
    }
}
