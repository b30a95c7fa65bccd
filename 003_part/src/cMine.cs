/*
 * Detonates a mine once when triggerObject runs: it moves the collider away, fires effects, throws
 * the player, briefly enables a killer object and then removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class cMine : MonoBehaviour
{
    globals glo;
    public GameObject mineMesh;
    public GameObject decalMesh;
    public Light lightSource;
    public GameObject exKiller;
    public Vector3 explodeDirection;
    public float helmetJumpStrength;

    bool mineActive = false;
    SphereCollider sphereCollider;

    public virtual void Start()
    {
        GameObject go = GameObject.FindWithTag("globals");
        glo = (globals)go.GetComponent("globals");
        
        sphereCollider = (SphereCollider)gameObject.GetComponent(typeof(SphereCollider));
        mineActive = false;
        exKiller.active = false;
    }

    public virtual IEnumerator triggerObject()
    {
        if(!mineActive)
        {
	    // Setting mineActive first makes any later call do nothing.
	    mineActive = true;
	    
	    // Moving the collider centre up 100 units takes it away from the mine's body.
	    int mineDC = 100;
	    Vector3 vectorDC = sphereCollider.center;
	    vectorDC.y = mineDC;
	    sphereCollider.center = vectorDC;
	    
	    gameObject.BroadcastMessage("activateSwitcher", "");
	    gameObject.BroadcastMessage("emitOnce", "");
	    decalMesh.SetActiveRecursively(true);
	    audio.Play();
	
	    glo.playerCtrl.explodePlayer(transform.position, explodeDirection, helmetJumpStrength);
	
	    Destroy(mineMesh);
	    
	    // exKiller is switched on for 0.2 seconds only, and the whole object is destroyed 2
	    // seconds after that.
	    exKiller.active = true;
	    
	    yield return new WaitForSeconds(0.2f);
	    
	    exKiller.active = false;
	    
	    yield return new WaitForSeconds(2.0f);
	    Destroy(gameObject);
	}
    }
}
