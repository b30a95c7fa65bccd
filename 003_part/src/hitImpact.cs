using UnityEngine;
[System.Serializable]

//simple class for impact events
public class hitImpact {
	private Vector3 pushDir;
	private int hitStrength;
}
