/*
 * Per-level flags; gmHitSphere sends levelClicked only for levels whose activated flag is set.
 */
using UnityEngine;

public class gmLevelDetails : MonoBehaviour {
	public int gmLevelID;
	public bool activated = false;
	public bool locked = false;
}
