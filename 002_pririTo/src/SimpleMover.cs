/*
 * Moves a transform along one of its own axes at speed units per second while active. autoStart or
 * activate() arms it and deactivate() stops it. UpdatePosition runs each frame only when
 * translateOnUpdate is set; otherwise other code can call it.
 */
using UnityEngine;

public class SimpleMover : MonoBehaviour
{

		public Transform targetTransform;
		public bool autoStart;
		public float speed;
		public bool translateOnUpdate;

		public enum tSpace
		{
				GLOBAL,
				LOCAL
		}

		public tSpace transitionSpace;

		public enum tType
		{
				FORWARD,
				BACK,
				LEFT,
				RIGHT,
				DIRECTION
		}

		public tType transitionType;

		private bool act;

		void Awake()
		{
				DiagnosticManager.AwakeBegin(this);
				if(autoStart){
						act = true;
				}

				if (targetTransform == null) {
						targetTransform = transform;
				}

				DiagnosticManager.AwakeEnd(this);
		}

		void Update()
		{
				if (translateOnUpdate) {
					UpdatePosition();
				}
		}

		public void activate(){
				act = true;
		}

		public void deactivate(){
				act = false;
		}

		public void UpdatePosition(){

		if(act)
		{
			Vector3 tDir = Vector3.zero;
			
			// DIRECTION has no case here, so tDir stays zero and nothing moves.
			switch(transitionType){
				case tType.FORWARD:
				tDir = targetTransform.forward;
				break;
				
				case tType.BACK:
				tDir = -targetTransform.forward;
				break;
				
				case tType.LEFT:
				tDir = -targetTransform.right;
				break;
				
				case tType.RIGHT:
				tDir = targetTransform.right;
				break;		
			}
			
			// With speed 3 and a 0.02 s frame the move is 0.06 units, added to position (GLOBAL)
			// or localPosition (LOCAL).
			switch (transitionSpace)	
			{
			case tSpace.GLOBAL:
				{
					targetTransform.position += tDir * speed * Time.deltaTime;
				}
				break;
			case tSpace.LOCAL:
				{
					targetTransform.localPosition += tDir * speed * Time.deltaTime;
				}
				break;			
			}
				
		}
	}
}
