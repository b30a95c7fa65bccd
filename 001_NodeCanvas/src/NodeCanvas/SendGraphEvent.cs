/*
 * Sends OnCustomEvent with eventName to the target object, after adding an AgentUtilities
 * component if it has none.
 */
using pririTo;
using UnityEngine;

namespace NodeCanvas
{
	public class SendGraphEvent : pririTo.Execution
	{
		public string eventName;

		public GameObject target;

		public override void Execute()
		{
			if (this.target.GetComponent<AgentUtilities>() == null)
			{
				this.target.AddComponent<AgentUtilities>();
			}
			this.target.SendMessage("OnCustomEvent", this.eventName);
		}
	}
}
