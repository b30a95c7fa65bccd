/*
 * Part of playerController that sets the player's bounce off an object. It writes
 * finalDirectionBuffer and lockBackwardSpeed at once, then sets baloonZSpeed after a short wait.
 */
using UnityEngine;
using System.Collections;

public partial class playerController : MonoBehaviour
{
	//push the player away from an object it bounced on
	public IEnumerator jumpOffObject(GameObject @object, float jumpStrengthY, float jumpStrengthZ, float correctionMultiplier)
	{
		float zSpeed = 9.5f;
		
		if(!lodInfo.isFillRateBound()) global.showImpactParticle(transform.position);
		if(!cGlobals.isPlatformEditor())
		{
			// Outside the editor platform, the forward push is 20% stronger.
			jumpStrengthZ *= 1.20f;
		}
		
		Vector3 objectPos = @object.transform.position;
		objectPos.y = 0;
		Vector3 playerPos = transform.position;
		playerPos.y = 0;
		Vector3 offset = playerPos - objectPos;
		Vector3 offsetDirection = offset.normalized;
		
		float alignment = Vector3.Dot(offsetDirection, lookDirection);
		alignment *= correctionMultiplier;
		// alignment is the dot product of the flat object-to-player direction with lookDirection,
		// scaled by correctionMultiplier. For example, strength 10, distance 1 and alignment 0.5
		// give 10 - 1*0.5*4 = 8, so a player ahead in the look direction bounces lower.
		float jumpY = jumpStrengthY + (offset.magnitude * -alignment * 4);
		float speedCorrection = getSpeedCorrection(0, 0.8f);
		finalDirectionBuffer.y = jumpY;
		finalDirectionBuffer.z = jumpStrengthZ + speedCorrection;
		lockBackwardSpeed = 0.6f;
		
		yield return new WaitForSeconds(0.01f);
		
		// The cast truncates 9.5 to 9.
		baloonZSpeed = (int)zSpeed;
	}
}
