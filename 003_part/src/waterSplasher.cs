/*
 * Creates surface effects where the player touches water, based on the vertical velocity of the
 * player's CharacterController. If the player is falling faster than 4, the call does nothing. A
 * vertical speed above 2 in either direction also spawns a particle emitter child just above the
 * water. Every call that gets past the first check places the spec plane 0.1 above the water at
 * the given x and z and starts its texture switcher.
 */
using Boo.Lang.Runtime;

[System.Serializable]
public class waterSplasher : UnityEngine.MonoBehaviour
{
    private globals global;
    public UnityEngine.GameObject waterPlane;
    public UnityEngine.GameObject emitterInstance;
    public UnityEngine.GameObject specPlane;
    public UnityEngine.GameObject waterSplash;
    
    public waterSplasher() : 
            base()
    {
    }
    
    public virtual void Start()
    {
        UnityEngine.GameObject gGameObject;
        gGameObject = UnityEngine.GameObject.FindWithTag("globals");
        global        = ((globals)(gGameObject.GetComponent("globals")));
        specPlane.active = false;
    }
    
    public virtual void waterInteraction(UnityEngine.Vector3 pos)
    {
        // Examples: a y velocity of -5 returns at once, -3 spawns an emitter and places the plane,
        // and -1 only places the plane.
        if (global.playerCtrl.chController.velocity.y < -4.0f)
        {
            return;
        }
        if (UnityEngine.Mathf.Abs(global.playerCtrl.chController.velocity.y) > 2.0f)
        {
            pos.y = (waterPlane.transform.position.y + 0.25f);
            UnityEngine.GameObject instObj;
            instObj = null;
            instObj = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(emitterInstance, pos, UnityEngine.Quaternion.identity));
            // Making the emitter a child lets the next BroadcastMessage, which reaches this object
            // and its children, include it.
            instObj.transform.parent = transform;
            gameObject.BroadcastMessage("emitParticles", string.Empty);
        }
        specPlane.active = true;
        specPlane.transform.position = pos;
        UnityEngine.Vector3 specPos;
        specPos = specPlane.transform.position;
        specPos.y = (waterPlane.transform.position.y + 0.1f);
        specPlane.transform.position = specPos;
        gameObject.BroadcastMessage("activateSwitcher");
    }
    
    public virtual void Main()
    {
    }
}
