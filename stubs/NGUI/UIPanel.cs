// Stand-in for NGUI: panels, root, draggable panel and camera (2.x style). They hold the values set on them; UICamera keeps the selection that clicks would set.
using UnityEngine;

public class UIPanel : MonoBehaviour {
	public Vector4 clipRange;
	public float alpha = 1f;
}

public class UIRoot : MonoBehaviour {
	public int manualHeight = 720;
}

public class UIDraggablePanel : MonoBehaviour { }

public class UICamera : MonoBehaviour {
	static GameObject mSel;
	// As NGUI: the old selection gets OnSelect(false), the new one OnSelect(true).
	public static GameObject selectedObject {
		get { return mSel; }
		set {
			if (mSel == value) return;
			if (mSel != null) mSel.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			mSel = value;
			if (mSel != null) mSel.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
	}
}
