/*
 * Keeps this object across scene loads and clears Messenger when it is disabled.
 */
using UnityEngine;

public sealed class MessengerHelper : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	public void OnDisable() { Messenger.Cleanup(); }
}
