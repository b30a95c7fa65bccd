/*
 * Once activated, flies a bomb toward a target and beeps with rising pitch when close. It sends
 * triggerObject to itself and its children after lingering near the target; resetObject restores
 * the start position and timers.
 */
using UnityEngine;

[System.Serializable]
public class airBomb : MonoBehaviour
{
	public GameObject target;
	
	public AudioSource beebSound;
	public AudioSource engineSound;
	
	bool bombActive;
	float boomTime;
	float pBoomTime;
	float bombSpeed;
	
	Vector3 startPos;
	
	void Start()
	{
		boomTime = 1.8f;
		pBoomTime = 0.0f;
		
		bombActive = false;
		
		bombSpeed = 2.5f;
		
		startPos = transform.position;
	}
	
	public virtual void resetObject( )
	{
		boomTime = 1.8f;
		pBoomTime = 0.0f;
		bombActive = false;
		
		transform.position = startPos;
	}
	
	public virtual void activateBomb()
	{
		bombActive = true;
		engineSound.Play();
	}
	
	void Update()
	{
		
		if(bombActive)
		{
			Vector3 targetDir = target.transform.position-transform.position;
			
			// Within 2.5 units the fuse timer runs, and leaving that range resets it. Pitch is
			// |distance - 2| with a floor of 1, so at 0.5 units it is 1.5.
			if(targetDir.magnitude < 2.5)
			{
				if(beebSound.isPlaying == false) beebSound.Play();
				
				pBoomTime += Time.deltaTime;
				float pitch = Mathf.Abs(targetDir.magnitude-2);
				if(pitch <= 1) pitch = 1;
				
				beebSound.pitch = pitch;
			}
			else
			{
				if(beebSound.isPlaying == true) beebSound.Stop();
				
				pBoomTime = 0.0f;
			}
			
			// Fires only when closer than 0.65 with more than 1.8 seconds accumulated.
			if(targetDir.magnitude < 0.65 && pBoomTime > boomTime)
			{
				BroadcastMessage("triggerObject");
				bombActive = false;
			}
			
			// The step is proportional to distance, so at 2 units the bomb moves 5 units per
			// second; under 0.5 it holds still.
			if(targetDir.magnitude > 0.5f)
				transform.position = transform.position + targetDir*Time.deltaTime*bombSpeed;
		}
	}
}
