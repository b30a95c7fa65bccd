/*
 * Plain data holder pairing an id with a widget, target position and content.
 */
using UnityEngine;

public class ViewElement 
{
	public string id;
	public GameObject widget;
	public Vector3 targetPosition;
	public bool positionLoop;
	public object content;
}
