/*
 * Empty component: Start and Main do nothing and the globals field is never assigned.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class DestroyOnStick : MonoBehaviour
{
	globals global;

	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
