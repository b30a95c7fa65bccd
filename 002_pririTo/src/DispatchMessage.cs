/*
 * Sends methodName to target with the Unity messaging call picked by messageType: to the target
 * only, to it and its children, or to it and its parents.
 */
using UnityEngine;
using pririTo;

public class DispatchMessage : Execution 
{
	public CustomDataType.SendMessageType messageType;
	
	public string methodName;
	
	public GameObject target;

	public override void Execute()
	{
		if(messageType == CustomDataType.SendMessageType.SendMessage)
			target.SendMessage(methodName);
		
		if(messageType == CustomDataType.SendMessageType.BroadcastMessage)
			target.BroadcastMessage(methodName);
		
		if(messageType == CustomDataType.SendMessageType.SendMessageUpwards)
			target.SendMessageUpwards(methodName);
	}
}
