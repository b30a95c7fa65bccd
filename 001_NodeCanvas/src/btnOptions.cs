/*
 * Inspector entry that pairs an options tab button with its widget group and an on flag.
 */
using UnityEngine;

[System.Serializable]
public class btnOptions  {
	
	public GameObject optWidgetsBtn;
	public GameObject optWidgets;
	public bool on;
	
}
