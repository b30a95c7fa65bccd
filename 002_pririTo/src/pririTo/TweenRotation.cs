/*
 * Rotates a transform toward endValue with a DaikonForge tween set up from the public fields.
 * Awake picks the transform and may start the tween at once. Execute runs onExecute first, then
 * builds and plays the tween, and OnCompleted runs onComplete when it finishes. endValue is used
 * as given, with no offset added.
 */
using UnityEngine;
using DaikonForge.Tween;
using DaikonForge.Tween.Animation;

namespace pririTo {
	/// <summary>
	/// Rotation interpolation
	/// </summary>
	public class TweenRotation : Execution {
		public bool autoStart = false;
		public Transform tweenObject = null;
		public Vector3 endValue = Vector3.zero;
		public float duration = 1f;
		public float delay = 0f;
		public int loopCount = 1;
		public bool useLocalRotation = true;
		public bool useShortestPath = false;
		public EasingType easingType = EasingType.Linear;
		public TweenLoopType loopType = TweenLoopType.Once;
		public Execution onExecute = null;
		public Execution onComplete = null;

		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake() {
			// Falls back to this object's own transform before autoStart can use it.
			if(tweenObject == null) {
				tweenObject = this.gameObject.transform;
			}
			if(this.autoStart) {
				this.Execute();
			}
		}

		/// <summary>
		/// Execute the specified TweenRotation.
		/// </summary>
		public override void Execute() {
			if(this.onExecute != null) {
				this.onExecute.Execute();
			}

			TweenEasingCallback easing = TweenEasingFunctions.GetFunction(this.easingType);

			// Each Execute call builds a new tween and passes both flags through unchanged.
			tweenObject.TweenRotation(this.useShortestPath, this.useLocalRotation)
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
