/*
 * Behaves like FixedFollow with its own copy of the code. The axes chosen by followX, followY and
 * followZ are copied from sourceTransform to targetTransform, which defaults to this transform, in
 * Update or LateUpdate as updateType selects.
 */
using UnityEngine;

public class FixedFollowLater : MonoBehaviour 
{
		
		public Transform sourceTransform;
		public Transform targetTransform;
		
		public bool followX;
		public bool followY;
		public bool followZ;
		
		public enum uType
		{
				UPDATE,
				LATEUPDATE
		}
		
		public uType updateType;
				
		void Start ()
		{
				DiagnosticManager.StartBegin(this); 
				if(targetTransform == null)
				{
						targetTransform = transform;
				}
				DiagnosticManager.StartEnd(this);
		}
		
		void Update()
		{
				if(updateType == uType.UPDATE){
						updatePosition();
				}
		}
		
		void LateUpdate()
		{
				if(updateType == uType.LATEUPDATE){
					updatePosition();
				}
		}
		
		/// <summary>
		/// sourceTransform has no default and must be assigned before the first copy.
		/// </summary>
		void updatePosition(){
				if(followX)
				{
						targetTransform.position = new Vector3(
								sourceTransform.position.x, 
								targetTransform.position.y, 
								targetTransform.position.z);
				}
				if(followY)
				{
						targetTransform.position = new Vector3(
								targetTransform.position.x, 
								sourceTransform.position.y, 
								targetTransform.position.z);
				}
				if(followZ)
				{
						targetTransform.position = new Vector3(
								targetTransform.position.x, 
								targetTransform.position.y, 
								sourceTransform.position.z);
				}
		}
}
