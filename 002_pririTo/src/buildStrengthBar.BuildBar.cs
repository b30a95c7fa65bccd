using UnityEngine;

public partial class buildStrengthBar {

	// One segment per point of maxStrength, left to right from startX, each as wide as its prefab's
	// scale: filled up to curStrength, then the addStrength new ones (pulsed by Update), then empty.
	void buildBar(int itemID, int strengthBarID, int startX) {
		gameObject.BroadcastMessage("destroyObject", SendMessageOptions.DontRequireReceiver);
		strengthBarData data = shopManager.GetComponent<shopManager>().getStrengthBarValues(strengthBarID);
		maxStrength = data.maxStrength;
		strength = Mathf.Min(data.curStrength + data.addStrength, maxStrength);
		newWidgets = new UIWidget[Mathf.Max(strength - data.curStrength, 0)];
		posX = startX;
		for (int i = 0; i < maxStrength; i++) {
			GameObject prefab = i < strength ? shop_strengthTrue : shop_strengthFalse;
			GameObject segment = (GameObject)Instantiate(prefab);
			segment.transform.parent = transform;
			segment.transform.localScale = prefab.transform.localScale;
			segment.transform.localPosition = new Vector3(posX, 0f, 0f);
			posX += prefab.transform.localScale.x;
			widget = segment.GetComponent<UIWidget>();
			if (widget != null) {
				widget.color = new Color(1f, 1f, 1f, alpha);
				if (i >= data.curStrength && i < strength)
					newWidgets[i - data.curStrength] = widget;
			}
		}
	}
}
