/*
 * Serializable description of a forwarded method call: its name, the target objects or tags, and
 * typed parameter arrays.
 */
using UnityEngine;
//forwards functions
[System.Serializable]
public class forwardFuncDef {
	public string name;
	public GameObject[] targets;
	public string[] fillTargetsByTag;
	public int[] paramInt;
	public float[] paramFloat;
	public string[] paramString;
	public GameObject[] paramGameObj;
	public bool[] paramBool;
}
