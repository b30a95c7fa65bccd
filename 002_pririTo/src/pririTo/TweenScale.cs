using UnityEngine;
using DaikonForge.Tween;
using DaikonForge.Tween.Animation;

namespace pririTo {
	/// <summary>
	/// Scale interpolation
	/// </summary>
	public class TweenScale : Execution {
		public bool autoStart = false;
		public Transform tweenObject = null;
		public bool setStartScale = false;
		public Vector3 startScale = Vector3.zero;
		public Enums.Operation operation = Enums.Operation.NONE;
		public Vector3 endValue = Vector3.one;
		public float duration = 1f;
		public float delay = 0f;
		public int loopCount = 1;
		public EasingType easingType = EasingType.Linear;
		public TweenLoopType loopType = TweenLoopType.Once;
		public Execution onExecute = null;
		public Execution onComplete = null;

		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake() {
			if(tweenObject == null) {
				tweenObject = this.gameObject.transform;
			}
			
			// The base scale is tweenObject's localScale, or startScale if that is set. For
			// example, SUB with base (1,1,1) and end value (0.5,0.5,0.5) gives (0.5,0.5,0.5).
			Vector3 tmpScale = tweenObject.localScale;
			
			if(this.setStartScale) {
				tmpScale = this.startScale;
			}
			
			// endValue is turned into an absolute value once in Awake; repeated Execute calls
			// tween to the same scale.
			switch(this.operation) {
				case Enums.Operation.ADD:
					this.endValue = tmpScale + this.endValue;
					break;
				case Enums.Operation.SUB:
					this.endValue = tmpScale - this.endValue;
					break;
			}
			
			if(this.autoStart) {
				this.Execute();
			}
		}

		/// <summary>
		/// Execute the specified TweenScale.
		/// </summary>
		public override void Execute() {
			if(this.onExecute != null) {
				this.onExecute.Execute();
			}

			// Resets the scale first so each run starts from the same scale.
			if(this.setStartScale) {
				tweenObject.localScale = this.startScale;
			}

			TweenEasingCallback easing = TweenEasingFunctions.GetFunction(this.easingType);
			
			tweenObject.TweenScale()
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
			if(this.onComplete != null) {
				this.onComplete.Execute();
			}
		}
	}
}
