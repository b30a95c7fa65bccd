/*
 * Sways a set of objects like vegetation in wind by rotating each one about a horizontal axis
 * perpendicular to its direction from a center object. Start builds one record per non-null
 * object, with a random sign for the axis, a random maximum angle of 8 to 15 degrees and one of
 * three curves. Update restores each initial rotation and applies the curve value times the
 * maximum angle. A shared 0 to 1 curve time advances faster when the global windForce reports
 * stronger wind.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class windObjClass
{
	public Transform trans;
	public Vector3 rotAxis;
	public float maxRotAngle;
	public Quaternion initRotation;
	public AnimationCurve currentWindCurve;
}



[System.Serializable]
public class windInteraction : MonoBehaviour 
{
	private windForce wForce;
	private List<windObjClass> wObjs;
	
	public Transform[] windObjects;
	public Transform centerObject;
	public AnimationCurve windCurveA;
	public AnimationCurve windCurveB;
	public AnimationCurve windCurveC;
	
	private float curveTimer;
	
	
	public void Start (){
		GameObject g1Obj = GameObject.FindWithTag("globals");
		if (g1Obj)
			wForce = (windForce)g1Obj.GetComponent(typeof(windForce));
		
		wObjs = new List<windObjClass>();
		curveTimer = 0;
		
		for (int i=0;i<windObjects.Length;i++)
		{
			if (windObjects[i] != null)
			{
				windObjClass wObj = new windObjClass();
				wObj.trans = windObjects[i];
				
				Vector3 dir = wObj.trans.position - centerObject.position;
				dir.y = 0;
				dir = dir.normalized;
				// Turning the flattened direction (x, z) by 90 degrees gives (z, -x); an object
				// lying due +x of the center gets axis (0, 0, -1).
				wObj.rotAxis = new Vector3(dir.z, 0, -dir.x);
				if (!(Random.value <= 0.5f))
					wObj.rotAxis = -wObj.rotAxis;
				
				wObj.initRotation = windObjects[i].localRotation;
				wObj.maxRotAngle = Random.Range(8.0f, 15.0f);
				
				// The integer Random.Range excludes its upper bound, so the index is 0, 1 or 2 and
				// exactly one curve is assigned.
				int curveIndex = Random.Range(0, 3);
				if (curveIndex == 0) wObj.currentWindCurve = windCurveA;
				if (curveIndex == 1) wObj.currentWindCurve = windCurveB;
				if (curveIndex == 2) wObj.currentWindCurve = windCurveC;
				
				wObjs.Add(wObj);
			}
		}
	}
	
	
	public void Update (){
		if (wObjs == null)
			return;
		
		for (int i=0;i<wObjs.Count;i++)
		{
			windObjClass wObj = wObjs[i];
			if (wObj != null && wObj.trans)
			{
				// Resetting to initRotation first keeps the rotation from piling up across frames.
				wObj.trans.localRotation = wObj.initRotation;
				float windValue = wObj.currentWindCurve.Evaluate(curveTimer);
				wObj.trans.Rotate(wObj.rotAxis, windValue * wObj.maxRotAngle);
			}
		}
		
		float windMagnitude = wForce != null ? wForce.getWindDir().magnitude : 0;
		// The time advances at max(0.5, wind magnitude)/2 per second, so with no wind source one
		// cycle takes 4 seconds; past 1 it wraps to 0.
		curveTimer = curveTimer + Time.deltaTime * Mathf.Max(0.5f, windMagnitude) / 2.0f;
		if (!(curveTimer <= 1))
			curveTimer = 0;
	}
}
