/*
 * A graph condition that turns true once after the assigned MessageListener calls Execute on it. A
 * value sent with the message can be saved to a blackboard entry. OnCheck clears the flag, so each
 * message satisfies a single check.
 */
using NodeCanvas.Variables;
using UnityEngine;

namespace NodeCanvas.Conditions
{
	[Category("✫ Script Control")]
	public class CheckMessageListener : ConditionTask, pririTo.IExecuteableParam, pririTo.IExecuteable
	{
		[SerializeField]
		private string messageName;

		[SerializeField]
		private EventNameData eventNameData;

		[SerializeField]
		private pririTo.MessageListener messageListener;
        
		private bool messageReceived;

		[SerializeField]
		private string saveEventResultTo;

		[SerializeField]
		private bool checkContinuously = true;

		private string parameterTypeLabel = "None";

		private bool conditionChecked;

		public void Execute()
		{
			// With checkContinuously off, a message counts only if the condition has been checked
			// since the last ResetValues; earlier messages are dropped.
			if (this.checkContinuously || this.conditionChecked)
			{
				this.messageReceived = true;
			}
		}

		public void Execute(object value)
		{
			if (this.checkContinuously || this.conditionChecked)
			{
				this.messageReceived = true;
				if (this.saveEventResultTo.notNullOrEmpty() && this.blackboard != null)
				{
                    this.blackboard.SetDataValue(this.saveEventResultTo, value);
				}
			}
		}

		protected override string info
		{
			get
			{
				return this.messageName;
			}
		}

		// The task hears its messages through the MessageListener it names.
		protected override string OnInit()
		{
			this.messageListener.AddTarget(this);
			return null;
		}

		public void ResetValues()
		{
			this.conditionChecked = false;
		}

		protected override bool OnCheck()
		{
			// Marking the condition as checked before reading the flag opens the gate in Execute
			// when checkContinuously is off.
			this.conditionChecked = true;
			if (this.messageReceived)
			{
				this.messageReceived = false;
				return true;
			}
			return false;
		}
	}
}
