// Replacement for NGUI: UIGrid (2.x style). Reposition lays the active children out in rows of cells for real.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour {
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;
	public bool sorted = false;
	bool mStarted;

	void Start() { mStarted = true; Reposition(); }

	void Update() {
		if (repositionNow) { repositionNow = false; Reposition(); }
	}

	// Before Start the layout waits for Start, as in NGUI.
	public void Reposition() {
		if (!mStarted) { repositionNow = true; return; }
		List<Transform> list = new List<Transform>();
		foreach (Transform t in transform)
			if (t.gameObject.activeInHierarchy) list.Add(t);
		if (sorted) list.Sort((a, b) => string.Compare(a.name, b.name));
		int x = 0, y = 0;
		foreach (Transform t in list) {
			float z = t.localPosition.z;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}
