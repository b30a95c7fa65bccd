/*
 * Drives a legacy ParticleEmitter. It provides random-sized bursts, continuous emission switched
 * on and off, velocity setters, an offset toward an impact point, and extra vertical velocity on
 * each physics step. Calls that take an id act only when it equals this component's id or is the
 * empty string. After emitOnce, Update turns emission off once the particle count falls to 1 or
 * less, skipping the first frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class particleController : MonoBehaviour
{	
    public bool emitterActive;
    public string id;
    public int minParticles = 0;
    public int maxParticles;

    public  float  particleGravity  =  0;
    	
	bool firstInit;
	bool emittedOnce;
		
		
	public void  Start (){
		emitterActive = false;
		firstInit = false;
	}
	
	/// <summary>
	/// Coroutine: emits one burst, waits emitTime seconds, then stops continuous emission and
	/// clears emitterActive.
	/// </summary>
	public IEnumerator  emitParticlesForSeconds ( float  emitTime   ){
		emitterActive = true;
		int count;
		// Random.Range receives ints here, so the max is exclusive: min 5 and max 10 give 5 to 9,
		// and equal values give that value.
		count = (int)Mathf.Round(Random.Range(minParticles,maxParticles));
		particleEmitter.Emit(count);
		yield return new WaitForSeconds (emitTime);
		particleEmitter.emit = false;
		emitterActive = false;		
	}
	
	public void  emitParticles ( object  requestedId   ){		
		if ( object.Equals(requestedId, "")  || object.Equals(id, requestedId)  ){		
			emitterActive = true;
			int count;
			count = (int)Mathf.Round(Random.Range(minParticles,maxParticles));
			particleEmitter.Emit(count);
		}		
	}
	public void  emitOn (){
		particleEmitter.emit = true;
	}
	public void  emitOn ( object  requestedId   ){
		if ( object.Equals(requestedId, "")  || object.Equals(id, requestedId)  ){
			particleEmitter.emit = true;
		}
	}
	public void  emitOff (){
		particleEmitter.emit = false;
	}
	
	public void  emitOff ( object  requestedId   ){
		if ( object.Equals(requestedId, "")  || object.Equals(id, requestedId)  ){
			particleEmitter.emit = false;
		}
	}
	
	public void  emitOnce ( object  requestedId   ){
		if ( object.Equals(requestedId, "")  || object.Equals(id, requestedId)  ){
			emitterActive = true;
			particleEmitter.emit = true;
			emittedOnce = true;
			// firstInit makes Update skip its check on the next frame.
			firstInit = true;
		}
	}
	
	public void  setLocalVelocity ( object  particleVelocity   ){
		// The argument must be a boxed Vector3; any other type makes the cast throw.
		particleEmitter.localVelocity = (Vector3)particleVelocity;
	}
	
	public void  setWorldVelocity ( object  particleVelocity   ){
		particleEmitter.worldVelocity = (Vector3)particleVelocity;
	}
	
	public void  setImpactOffset ( Transform  targetObj  ,  Transform  parentObj  ,  float  offset   ){
		Vector3 dir = (targetObj.position - parentObj.position).normalized;
		transform.localPosition = Vector3.zero;
		// Resets to the parent's origin, then moves offset units along the direction from
		// parentObj to targetObj.
		transform.position = transform.position + (dir * offset);
	}
	
	public void  FixedUpdate (){
		if ( particleGravity != 0 ){
			Particle[] particlesArray = particleEmitter.particles;
			for ( int i = 0; i < particlesArray.Length ;i ++ ){
				particlesArray[i].velocity += new Vector3 (0,particleGravity,0);
			}
			// The particles are edited in a fetched array, so the array is assigned back for the
			// changes to apply.
			particleEmitter.particles = particlesArray;
		}
	}
	
	public void  Update (){
		bool emitActive = true;
		// Acts only after emitOnce. emitParticles sets emitterActive but not emittedOnce, so its
		// bursts never pass this check.
		if ( emitterActive == emitActive && emittedOnce == emitActive ){
			if ( !firstInit && particleEmitter.particleCount <= 1 ){
				emitterActive = false;
				emittedOnce = false;   
				emitOff("");
			}
			firstInit = false;
		}		        
	}
}
