/*
 * While enabled, runs execution when a life is received, or when the time changes and at least one
 * life is left.
 */
using UnityEngine;
using pririTo;

public class CloseOutOfMediKitView : MonoBehaviour
{
	public Execution execution ;
	
	void OnEnable ()
	{
		Messenger.AddListener( EventName.TimeManager.TimeChanged , TimeChanged ) ;
		Messenger.AddListener( EventName.LifeManager.LifeReceived , LifeReceived ) ;
	}
	
	/// <summary>
	/// The listeners are removed here, so a disabled view receives no calls.
	/// </summary>
	void OnDisable ()
	{
		Messenger.RemoveListener( EventName.TimeManager.TimeChanged , TimeChanged ) ;
		Messenger.RemoveListener( EventName.LifeManager.LifeReceived , LifeReceived ) ;
	}
	
	void TimeChanged()
	{
		if ( Singleton<LifeManager>.instance.GetLifeCount() > 0 )
		{
			execution.Execute () ;
		}
	}
	
	void LifeReceived()
	{
		execution.Execute () ;
	}
}
