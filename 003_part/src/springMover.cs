/*
 * Pushes the object away from its rest position with a constant pull while mass is added, and lets
 * it bounce back on a damped spring. addMass starts the simulation, and removeMass drops the pull.
 * Update integrates the offset every frame until it settles near rest, or until destroyAfter runs
 * out and a destroy message goes to this object.
 */
using UnityEngine;

[System.Serializable]
public class springMover : MonoBehaviour 
{
	public float springStrength;
	public float springDamper;
	public float objectMass;
	public Vector3 springDirection = -Vector3.up;
	public float destroyAfter;
	
	private bool activateString;
	private Vector3 restPosition;
	private float backForce;
	private float addObjectMass;
	private float destroyTimer;
	private bool firstInit;
	
	public void  Start (){
		restPosition = transform.localPosition;
	}
	
	
	
	public void  resetObject (){
		transform.localPosition = restPosition;
		activateString = false;
		backForce = 0;
		destroyTimer = 0;
		firstInit = false;
	}
	
	
	
	public void  addMass (){
		activateString = true;
		addObjectMass = objectMass;
		firstInit = true;
	}
	
	
	
	public void  removeMass (){
		addObjectMass = 0;
		firstInit = false;
	}
	
	
	
	private void  deactivateSpring (){
		activateString = false;
		backForce = 0;
		destroyTimer = 0;
	}



	private void  destroySpring (){
		deactivateSpring();
		gameObject.SendMessage("destroy");
	}
	
	
	
	public void  Update (){
		if (activateString == true)
		{
			// The back force first decays by springDamper per second, and values below 0.01 snap
			// to zero.
			backForce = backForce - springDamper * backForce * Time.deltaTime;
			
			if (!(backForce >= (float)0.01))
				backForce = 0;
			
			Vector3 actPosition = restPosition - transform.localPosition;
			float springOut = actPosition.magnitude;
			
			// This frame's velocity is the mass pull along springDirection plus the back force
			// toward rest; a mass of 2 pulling straight down with no back force moves the object 2
			// units per second downward.
			Vector3 strength = springDirection * addObjectMass + actPosition.normalized * backForce;		
			
			// The back force grows with distance from rest, so the return push builds up over
			// several frames.
			backForce = backForce + springOut * springStrength;
			
			transform.localPosition = transform.localPosition + strength * Time.deltaTime;
			
			// firstInit keeps the spring running right after addMass, while the object still sits
			// at rest. It clears once the offset passes 0.01, and from then on a return to within
			// 0.01 stops the spring.
			if (!firstInit && !(springOut >= (float)0.01))
				deactivateSpring();

			if (!(springOut <= (float)0.01))
				firstInit = false;
			
			// A destroyAfter of 0 turns the timer off; otherwise the spring is destroyed once its
			// active time goes past that value.
			if (destroyAfter != 0){
				destroyTimer = destroyTimer + Time.deltaTime;
				if (!(destroyTimer <= destroyAfter))
					destroySpring();
			}
		}
	}
}
