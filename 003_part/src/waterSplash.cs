/*
 * A reusable splash effect. Start hides its three parts and reads the height of the object tagged
 * "waterPlane". activateSplash moves the effect to a given point at that height with a random yaw,
 * shows the parts, and after a short wait broadcasts particle and switcher start messages.
 * resetObject hides the parts again.
 */
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[System.Serializable]
public class waterSplash : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject emitter;
    public UnityEngine.GameObject specPlane;
    public UnityEngine.GameObject meshSplash;
    private float waterPlaneY;
    
    // Use this for initialization
    public virtual void Start()
    {
        emitter.active = false;
        specPlane.active = false;
        meshSplash.active = false;
        waterPlaneY = UnityEngine.GameObject.FindWithTag("waterPlane").transform.position.y;
    }
    
    public virtual IEnumerator activateSplash(UnityEngine.Vector3 pos)
    {
        transform.position = pos;
        UnityEngine.Vector3 splashPos;
        splashPos = transform.position;
        // The splash sits 0.05 above the water plane, whatever height the given position had.
        splashPos.y = (waterPlaneY + 0.05f);
        transform.position = splashPos;
        // The float Random.Range result is truncated to whole degrees from 0 to 360.
        transform.rotation = UnityEngine.Quaternion.Euler(0, (int)UnityEngine.Random.Range(0, 360), 0);
        emitter.active = true;
        specPlane.active = true;
        meshSplash.active = true;
        yield return new UnityEngine.WaitForSeconds(0.01f);
        gameObject.BroadcastMessage("emitParticlesForSeconds", 1.5f);
        gameObject.BroadcastMessage("activateSwitcher");
    }
    
    public virtual void resetObject()
    {
        emitter.active = false;
        specPlane.active = false;
        // meshSplash and all its children are deactivated, while the other two parts are
        // deactivated only at their top level.
        meshSplash.SetActiveRecursively(false);
    }
    
    public virtual void Main()
    {
    }
}
