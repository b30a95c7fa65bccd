/*
 * Holds camera, target and reset position fields; Start only sets resetPos to -4 between the
 * diagnostic begin and end calls.
 */
using UnityEngine;

public class gmCloseWin : MonoBehaviour {
	public float resetPos;
	public Camera gameCam;
	public GameObject target;
	
	Vector3 newCamPosTmp;
	// Use this for initialization
	void Start () {
		DiagnosticManager.StartBegin(this);
		resetPos = -4.0f;
		DiagnosticManager.StartEnd(this);
	}
}
