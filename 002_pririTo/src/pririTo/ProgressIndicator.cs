using UnityEngine;
using System.Collections.Generic;

namespace pririTo {
	/// <summary>
	/// Class that represents progress.
	/// </summary>
	public class ProgressIndicator : MonoBehaviour {
		/// <summary>
		/// The element to represent a progressed step.
		/// </summary>
		public GameObject activeElement = null;
		/// <summary>
		/// The element to represent a not yet progressed step.
		/// </summary>
		public GameObject inactiveElement = null;
		/// <summary>
		/// The element to represent a highlighted step.
		/// </summary>
		public GameObject highlightedElement = null;
		/// <summary>
		/// The parent GameObject to add the elements to.
		/// </summary>
		public Transform parentObject = null;
		/// <summary>
		/// The start transform.
		/// </summary>
		public Transform startTransform = null;
		/// <summary>
		/// The end transform.
		/// </summary>
		public Transform endTransform = null;
		/// <summary>
		/// If not 0 the distance between multiple elements will be fixed to this value.
		/// </summary>
		public float fixedWidth = 0;
		/// <summary>
		/// The accumulated offset of the next element when a fixed width is used.
		/// </summary>
		private float width;
		/// <summary>
		/// A multiplier for the scale of the single element.
		/// </summary>
		public float scaleMult = 1;
		/// <summary>
		/// The elements.
		/// </summary>
		private List<GameObject> elements = new List<GameObject>();

		/// <summary>
		/// Creates a progress indicator and highlights the newest progressed step.
		/// </summary>
		/// <param name="total">Total.</param>
		/// <param name="active">Active.</param>
		public void CreateAndHighlightNewest(int total, int active) {
			// Steps are 1-based here: it highlights the step right after the last active one. For
			// example, total 5 with active 2 highlights the third element (index 2).
			this.Create(total, active, active + 1, active + 1);
		}

		/// <summary>
		/// Create the specified progress indicator.
		/// </summary>
		/// <param name="total">Total.</param>
		/// <param name="active">Active.</param>
		public void Create(int total, int active) {
			// -1 gives an empty highlight range, so nothing is highlighted.
			this.Create(total, active, -1, -1);
		}

		/// <summary>
		/// Create the specified progress indicator.
		/// </summary>
		/// <param name="total">Total.</param>
		/// <param name="active">Active.</param>
		/// <param name="highlightFrom">Highlight from.</param>
		/// <param name="highlightTo">Highlight to.</param>
		public void Create(int total, int active, int highlightFrom, int highlightTo) {
			// Each call replaces all earlier elements and restarts the fixed-width offset.
			this.DestroyElements();
			width = 0;
			
			for(int i = 0; i < total; i++) {
				GameObject ele;
				if(i < active) {
					ele = this.activeElement;
				} else {
					ele = this.inactiveElement;
				}
				
				// Highlight bounds are 1-based and inclusive, and they override the
				// active/inactive choice.
				if(i >= highlightFrom - 1 && i <= highlightTo - 1) {
					ele = this.highlightedElement;
				}
				
				ele = Instantiate(ele) as GameObject;
				ele.transform.parent = this.parentObject;
				// Only both transforms being null places elements at the origin. If just one is
				// set, a null reference is thrown.
				if(this.startTransform == null && this.endTransform == null) {
					ele.transform.localPosition = Vector3.zero;
				} else {
					// Otherwise elements are spaced evenly between start and end. With fixedWidth,
					// for example 30, x goes start.x, +30, +60, and so on.
					if(fixedWidth == 0) {
						ele.transform.localPosition = hlpManager.vector.startEndVectorToSegmentedPositionArray(this.startTransform.localPosition, this.endTransform.localPosition, total)[i];
					} else {
						Vector3 ve = ele.transform.localPosition;
						ve = startTransform.localPosition;
						ve.x += width;
						ele.transform.localPosition = ve;
						width += fixedWidth;
					}
				}
				// Multiplies the scale kept after reparenting, not the prefab's original scale.
				ele.transform.localScale = ele.transform.localScale * scaleMult;
				
				elements.Add(ele);
			}
		}

		/// <summary>
		/// Destroies the current elements.
		/// </summary>
		public void DestroyElements() {
			foreach(GameObject ele in elements) {
				if(ele != null)
					Destroy(ele);
			}
			elements = new List<GameObject>();
		}
	}
}
