/*
 * Drives a wind vector and a wind time that are pushed to shaders as globals and shared with other
 * scripts through getWindDir. Each frame a curve time advances, so a cycle takes 10 seconds. At
 * the end of each cycle the x and z signs may be redrawn, and one of two strength curves is picked
 * for the next cycle.
 */
using UnityEngine;

[System.Serializable]
public class windForce : MonoBehaviour 
{
	public float windStrengthMax;
	public float windDirectionChange;
	public float windSpeed;
	public AnimationCurve windCurveA;
	public AnimationCurve windCurveB;
	
	private AnimationCurve currentWindCurve;
	private Vector3 windDir = new Vector3(1.0f, 0, 0);
	private float windStrength;
	private Vector3 windBuffer;
	private float curveTimer;
	private float windTime;
	private Vector3 _WindDir;
	
	
	public void Start (){
		currentWindCurve = windCurveA;
	}
	
	
	public Vector3 getWindDir (){
		return _WindDir;
	}
	
	
	private void setWindDirection (){
		curveTimer = curveTimer + Time.deltaTime / 10;
		if (!(curveTimer <= 1))
		{
			// The direction is redrawn with probability windDirectionChange; a value of 0.25 means
			// about one cycle in four.
			if (!(Random.value >= windDirectionChange))
			{
				if (!(Random.value <= 0.5f))
					windDir.x = 1.0f;
				else
					windDir.x = -1.0f;
				
				if (!(Random.value <= 0.5f))
					windDir.z = 1.0f;
				else
					windDir.z = -1.0f;
			}
			
			if (!(Random.value <= 0.5f))
				currentWindCurve = windCurveA;
			else
				currentWindCurve = windCurveB;
			
			curveTimer = 0;
		}
		
		windStrength = currentWindCurve.Evaluate(curveTimer);
		// After a redraw, windDir is a diagonal such as (1, 0, -1) with length about 1.41, so the
		// vector's magnitude is 1.41 times the curve value times windStrengthMax.
		windBuffer = windDir * windStrength * windStrengthMax;
		_WindDir = windBuffer;
		Shader.SetGlobalVector("_WindDir", _WindDir);
		
		// windTime advances by windSpeed per second and wraps to 0 after passing 2π.
		windTime = windTime + Time.deltaTime * windSpeed;
		if (!(windTime <= Mathf.PI * 2))
			windTime = 0;
		Shader.SetGlobalFloat("_WindTime", windTime);
	}
	
	
	public void Update (){
		setWindDirection();
	}
}
