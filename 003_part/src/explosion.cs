/*
 * Plays an explosion once per reset: it hides the mesh, spawns a decal and effects, and destroys
 * listed components and objects. Unless marked decorative, it also hurts the player, spawns a
 * short-lived killer object and pushes nearby rigidbodies. Afterwards it can destroy itself.
 * triggerObject runs as a coroutine and can be started from Start through explodeOnStart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class explosion : MonoBehaviour
{
    globals global;
    	public float destroyAfter = 1.0f;
	public bool destroyObject = true;
	
	public bool explodeOnStart;
	public bool decoExplode = false;
	public GameObject meshObject;
	public GameObject decalObject;
	public Component[] destroyComponents;
	public GameObject[] destroyObjects;
	
	public Vector3 explodeDirection;
	public GameObject exKiller;
	public bool ignorePlayerDistance;
	public float exRadius = 0f;
	public float exPower = 0f;
	public float helmetJumpStrength;
	
	bool exploded = false;
	
	private int testVar;
	
	public virtual void Start()
    {
    	// Decorative explosions skip the globals lookup, and every later use of global sits behind
    	// the same flag.
    	if(decoExplode == false)
    	{
    		GameObject gl_object = GameObject.FindWithTag("globals");
    		global = (globals)gl_object.GetComponent("globals");
    	}
    	
    	if(explodeOnStart) StartCoroutine( triggerObject() );
    }
    
    public virtual void resetObject( )
	{
		// Only the mesh and the exploded flag are restored; destroyed components, objects and the
		// rigidbody stay gone.
		if(meshObject != null) meshObject.SetActiveRecursively(true);
		
		exploded = false;
	}
    
    public virtual IEnumerator triggerObject()
    {	
    	
    	// SET EXPLODED TO TRUE..
    	if(exploded) yield break;
	exploded = true;
	
	gameObject.BroadcastMessage("activateSwitcher", "");
	gameObject.BroadcastMessage("emitOnce", "");
	if(meshObject) meshObject.SetActiveRecursively(false);
	if(decalObject) Instantiate(decalObject, transform.position, Quaternion.identity);
	      
	// The particle effect is skipped when lodInfo.isFillRateBound returns true.
	if(decoExplode == false && lodInfo.isFillRateBound() == false)
		global.showExplosionParticle(transform.position);
	
	// SOUND
	if(audio) audio.Play();
	// By the time the 0.1 second wait ends, this object's own rigidbody has been destroyed and
	// gets no push.
	if(rigidbody) Destroy(rigidbody);
	
	// DESTROY COMPONENTS
	foreach(Component comp in destroyComponents) Destroy(comp);
	
	// DESTROY GAMEOBJECTS
	foreach(GameObject iObject in destroyObjects) Destroy(iObject);
	
	if(decoExplode == false)
	{
		// PLAYER EXPLODE
		if(ignorePlayerDistance) global.playerCtrl.explodePlayerInstant();
		else	// engine explode
		{
			// An object named bR3 explodes without calling explodePlayer.
			if(transform.gameObject.name != "bR3")
				global.playerCtrl.explodePlayer(transform.position, explodeDirection, helmetJumpStrength);
		}
			
		if(exKiller)
		{
			GameObject exK = (GameObject)Instantiate(exKiller, transform.position, Quaternion.identity);
			// The spawned copy is renamed and lives 0.25 seconds.
			exK.name = "exKiller";
			Destroy(exK, 0.25f);
		}
		
		yield return new WaitForSeconds( 0.1f );
		
		// PHYSIC EXPLODES
		Collider[] colliders = Physics.OverlapSphere(transform.position, exRadius);
	        	        
	        foreach (Collider current in colliders)
	        {
	        	if(!current) continue;
	        	
	            Rigidbody rb = current.rigidbody;
	
	            // Colliders without a rigidbody are skipped; 0.5 is the upwards modifier passed to
	            // AddExplosionForce.
	            if ( rb ) rb.AddExplosionForce(exPower, transform.position, exRadius, 0.5f);
	        }
       	}
        
	yield return new WaitForSeconds( destroyAfter );
	if(this.destroyObject) Destroy(gameObject);
    }
}
