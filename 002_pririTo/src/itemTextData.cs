/*
 * Serializable set of four status strings, edited in the inspector.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

[System.Serializable]
public class itemTextData
{
	public string status0;
	public string status1;
	public string status2;
	public string status3;
}
