/*
 * Plays the particle system and its children while the object is enabled, then polls every half
 * second; once none of their particles live, the object is deactivated or destroyed, as
 * dontDestroy chooses.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	private ParticleSystem pSystem;
	public bool dontDestroy = true;

	private void Awake()
	{
		this.pSystem = base.GetComponent<ParticleSystem>();
	}

	private void OnDisable()
	{
		// The coroutine is stopped by name, so this string must match the one started in OnEnable.
		base.StopCoroutine("CheckIfAlive");
		if (this.pSystem != null)
		{
			this.pSystem.Stop(true);
		}
	}

	private void OnEnable()
	{
		base.StartCoroutine("CheckIfAlive");
		if (this.pSystem != null)
		{
			this.pSystem.Play(true);
		}
	}

	private System.Collections.IEnumerator CheckIfAlive()
	{
		for (;;)
		{
			yield return new WaitForSeconds(0.5f);
			if(!pSystem.IsAlive(true))
			{
				if(dontDestroy)
				{
					gameObject.SetActive(false);
				}
				else
				{
					GameObject.Destroy(gameObject);
				}
				break;
			}
		}
	}
}
