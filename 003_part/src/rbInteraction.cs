/*
 * Handlers that push this rigidbody or pass hits on by message; most take the other GameObject, as
 * actionDistributor's SendMessage calls supply. Start must run before them because global is
 * fetched there; the push handlers read global.currentPunchDir. FixedUpdate plays a random impact
 * clip when the body slows sharply.
 */
using UnityEngine;
using System;

[Serializable]
public class rbInteraction : MonoBehaviour
{
	private globals global;
	public AudioSource audioSource;
	public AudioClip[] audioClipsImpact;
	public float forceStrength;
	public int hitCount;
	public float maxImpact;	
	public string impactFunction;
	
	private float lastVelocitySqr;
	private float currentVelocitySqr;
	
	private bool impactSoundActive;
	private float lastImpactSoundTime;
	
	public void Start()
	{
		GameObject obj = GameObject.FindWithTag("globals");
		global = obj.GetComponent("globals") as globals;
		
		// Falls back to this object's own AudioSource when none is assigned.
		if(audioSource == null && audio) audioSource = audio;	//set self audio source
	}
	
	public void addThrowForce()
	{
		if(rigidbody)
		{
			Vector3 sampleDir = global.currentPunchDir;
				// The punch direction keeps its horizontal part but gets a fixed 0.25 lift;
				// crazyModus doubles the impulse.
				sampleDir.y = 0.25f;
				
			if(global.crazyModus) rigidbody.AddForce(sampleDir * forceStrength * 2, ForceMode.Impulse);
			else rigidbody.AddForce(sampleDir * forceStrength, ForceMode.Impulse);
			
			playImpactSound();
		}
	}
	
	public void addPlayerForce(GameObject @object)
	{
		if(rigidbody)
		{
			Vector3 sampleDir = global.currentPunchDir;
				// Same as addThrowForce but with a smaller 0.1 lift.
				sampleDir.y = 0.1f;
				
			if(global.crazyModus) rigidbody.AddForce(sampleDir * forceStrength * 2, ForceMode.Impulse);
			else rigidbody.AddForce(sampleDir * forceStrength, ForceMode.Impulse);
			
			playImpactSound();
		}
	}
	
	public void addPlayerRotForce(GameObject @object)
	{
		if(rigidbody)
		{
			Vector3 sampleDir = global.currentPunchDir;
				sampleDir.y = 0.1f;
				
			rigidbody.AddForce(sampleDir * forceStrength, ForceMode.Impulse);
			// The torque axis is perpendicular to up and the push, so the body tumbles forward;
			// the integer Random.Range gives 100 to 199.
			rigidbody.AddTorque(Vector3.Cross(Vector3.up, sampleDir) * UnityEngine.Random.Range(100, 200), ForceMode.Impulse);
		}
	}
	
	public void playerPush(GameObject @object)
	{
		if(rigidbody)
		{
			Vector3 sampleDir = global.currentPunchDir;
				
			// A tenth of the usual impulse, with the punch direction's own y unchanged.
			rigidbody.AddForce(
			sampleDir * forceStrength / 10,ForceMode.Impulse);
		}
	}
	
	public void addRelativeForce(GameObject @object)
	{
		if(rigidbody)
		{
			Vector3 relative = this.transform.position - @object.transform.position;
			// Pushes directly away from the other object, normalised so distance does not change
			// the strength.
			rigidbody.AddForce(relative.normalized * forceStrength, ForceMode.Impulse);
		}
	}
	
	public void upForce(GameObject @object)
	{
		if(rigidbody)
		{
			// VelocityChange ignores mass, adding forceStrength/20 of upward speed.
			rigidbody.AddForce(Vector3.up * forceStrength / 20, ForceMode.VelocityChange);
			rigidbody.AddTorque(@object.transform.right * UnityEngine.Random.Range(100, 200), ForceMode.Impulse);
		}
	}
	
	public void enemyHit(GameObject @object)
	{
		// Both branches message the other object's parent, so objects without a parent are
		// ignored.
		if(@object.transform.parent == null) return;
		
		if(rigidbody)
		{
			// Above 0.4 units per second this body counts as the hitter: the parent gets crateHit
			// with a 10-long vector from here to the object, and this object gets hitObject. When
			// slower, the parent gets hitAgainstCrate with this object.
			if(rigidbody.velocity.magnitude > 0.4f)
			{
				if(@object.transform.parent.gameObject.active)
				{
					Vector3 dir = @object.transform.position - transform.position;
					@object.transform.parent.SendMessage("crateHit", dir.normalized * 10);
				}
				
				gameObject.SendMessage("hitObject");
			}
			else
			{
				if(@object.transform.parent.gameObject.active)
				@object.transform.parent.SendMessage("hitAgainstCrate", gameObject);
			}
		}
	}
	
	public void enemyHitB(GameObject @object)
	{
		if(@object.transform.parent == null) return;
		
		if(rigidbody)
		{
			if(rigidbody.velocity.magnitude > 1)
			{
				if(@object.transform.parent.gameObject.active)
				{
					Vector3 dir = @object.transform.position - transform.position;
					// SendMessageUpwards reaches the parent and every ancestor above it.
					@object.transform.parent.SendMessageUpwards("crateHit", dir.normalized * 10);
					
					gameObject.SendMessage("triggerObject");
				}
			}
			else
			{
				gameObject.SendMessage("triggerObject");
			}
		}
	}
	
	public void enemyExplode(GameObject @object)
	{
		// A slow barrel tells the other object's parent it was hit; a faster one triggers itself.
		if(rigidbody) if(rigidbody.velocity.magnitude <= 1) @object.transform.parent.SendMessage(
		"hitAgainstTntBarrel", gameObject); else gameObject.SendMessage("triggerObject");
	}
	
	public void exTrigger(GameObject @object)
	{
		if(rigidbody)
		{
			// Triggers this object if it moves; otherwise triggers whichever of the other object
			// or its parent has a rigidbody moving faster than 1.
			if(rigidbody.velocity.magnitude > 1) gameObject.SendMessage("triggerObject");
			else if(@object.rigidbody != null) 
			{
				if(@object.rigidbody.velocity.magnitude > 1) @object.SendMessage("triggerObject");
			}
			else if(@object.transform.parent.rigidbody != null)
			{
				if(@object.transform.parent.rigidbody.velocity.magnitude > 1) 
				@object.transform.parent.gameObject.SendMessage("triggerObject");
			}
		}
	}
	
	public void bulletImpact(GameObject @object)
	{
		if(@object.rigidbody)
		{
			// Only an incoming object, or its parent, moving faster than 1 triggers this one.
			if(@object.rigidbody.velocity.magnitude > 1) gameObject.SendMessage("triggerObject");
		}
		else if(@object.transform.parent.rigidbody != null)
		{
			if(@object.transform.parent.rigidbody.velocity.magnitude > 1) 
				gameObject.SendMessage("triggerObject");
		}
	}
	
	public void destroyLater(GameObject @object)
	{
		// Destroys this object two seconds later.
		Destroy(gameObject, 2);
	}
	
	public void playImpactSound()
	{
		if(audioSource)
		{
			// The integer Random.Range excludes its upper bound, so every clip index is valid.
			audioSource.clip = audioClipsImpact[UnityEngine.Random.Range(0, audioClipsImpact.Length)];
			audioSource.Play();
		}
	}
	
	//play sounds on impact
	public void FixedUpdate()
	{
		if(rigidbody)
		{
			if(!rigidbody.IsSleeping())
			{
				//save current velocity
				currentVelocitySqr = rigidbody.velocity.sqrMagnitude;
				
				//high velocity -> allow sound to play once object has made contact with ground
				if(currentVelocitySqr > 10) impactSoundActive = true;
				
				//allow sound if active
				if(impactSoundActive)
				{
					//sudden slowdown and no impact sound close to the last one
					if(lastVelocitySqr / currentVelocitySqr > 2 && !(Time.time < lastImpactSoundTime + 0.25f))
					{
						// A drop in squared speed by more than half, e.g. 16 to 6, is a slowdown
						// below about 71% of the previous step. A sound plays only if 0.25 seconds
						// have passed since the last one.
						playImpactSound();
						lastImpactSoundTime = Time.time;
					}
					
					// The previous speed is only tracked while sounds are armed.
					lastVelocitySqr = currentVelocitySqr;
				}
				
				//flag that the ball has stopped rolling so no more impact sounds are played
				if(currentVelocitySqr < 1)
				{
					// Below speed 1 the sound is disarmed until squared speed exceeds 10 again,
					// about 3.16 units per second.
					impactSoundActive = false;
				}	
			}
			else impactSoundActive = false;	//flag that the ball is still so no more sounds are played
		}
	}
}
