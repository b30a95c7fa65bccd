/*
 * Carries trigger data only: a text id, three flags, a next trigger object and an action name.
 */
using System;
using UnityEngine;
[Serializable]
public class textTriggerInfo : MonoBehaviour
{
	public string textId;
	public bool destroyTrigger;
	public bool pauseGame;
	public bool lookAt;
	public GameObject nextTrigger;
	public string actionAfter;

	public virtual void Main()
	{
	}
}
