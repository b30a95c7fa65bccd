/*
 * Moves a transform toward a target position with a DaikonForge tween set up from the public
 * fields. Awake picks the transform, turns an ADD or SUB end value into an absolute target, and
 * may start the tween at once. Execute runs onExecute, can snap the object to startPosition, and
 * then plays the tween. When the tween completes, OnCompleted runs onComplete.
 */
using UnityEngine;
using DaikonForge.Tween;
using DaikonForge.Tween.Animation;

namespace pririTo {
	/// <summary>
	/// Position interpolation
	/// </summary>
	public class TweenPosition : Execution {
		public bool autoStart = false;
		public Transform tweenObject = null;
		public bool setStartPosition = false;
		public Vector3 startPosition = Vector3.zero;
		public Enums.Operation operation = Enums.Operation.NONE;
		public Vector3 endValue = Vector3.zero;
		public float duration = 1f;
		public float delay = 0f;
		public int loopCount = 1;
		public bool useLocalPosition = true;
		public EasingType easingType = EasingType.Linear;
		public TweenLoopType loopType = TweenLoopType.Once;
		public Execution onExecute = null;
		public Execution onComplete = null;

		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake() {
			// Falls back to this object's own transform.
			if(tweenObject == null) {
				tweenObject = this.gameObject.transform;
			}
			
			// The base position is read once in Awake. For example, ADD with base (1,0,0) and end
			// value (0,2,0) tweens to (1,2,0).
			Vector3 tmpPos = Vector3.zero;
			if(this.setStartPosition) {
				tmpPos = this.startPosition;
			} else if(this.useLocalPosition) {
				tmpPos = tweenObject.localPosition;
			} else {
				tmpPos = tweenObject.position;
			}
			
			// endValue is overwritten with the absolute result, so the offset is applied only once
			// and later Execute calls reuse that target. Any other operation leaves endValue as an
			// absolute position.
			switch(this.operation) {
				case Enums.Operation.ADD:
					this.endValue = tmpPos + this.endValue;
					break;
				case Enums.Operation.SUB:
					this.endValue = tmpPos - this.endValue;
					break;
			}
			
			if(this.autoStart) {
				this.Execute();
			}
		}

		/// <summary>
		/// Execute the specified TweenPosition.
		/// </summary>
		public override void Execute() {
			if(this.onExecute != null) {
				this.onExecute.Execute();
			}

			// The snap uses the same local or world space as the tween, so the movement begins
			// from startPosition.
			if(this.setStartPosition) {
				if(this.useLocalPosition) {
					tweenObject.localPosition = this.startPosition;
				} else {
					tweenObject.position = this.startPosition;
				}
			}
			
			TweenEasingCallback easing = TweenEasingFunctions.GetFunction(this.easingType);

			tweenObject.TweenPosition(this.useLocalPosition)
				.SetEndValue(this.endValue)
				.SetDelay(this.delay)
				.SetDuration(this.duration)
				.SetEasing(easing)
				.SetLoopType(this.loopType)
				.SetLoopCount(this.loopCount)
				.OnCompleted(this.OnCompleted)
				.Play();
		}

		/// <summary>
		/// Called when the animation is complete.
		/// </summary>
		/// <param name="tweenBase">Tween base.</param>
		private void OnCompleted(TweenBase tweenBase) {
			// Runs only when an onComplete execution is assigned.
			if(this.onComplete != null) {
				this.onComplete.Execute();
			}
		}
	}
}
