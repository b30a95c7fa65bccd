/*
 * A graph condition that checks a serialized pririTo.Execution. It passes only when that object
 * implements ICondition and its Check returns true, and the node label shows the object's name.
 */
using pririTo;
using UnityEngine;

namespace NodeCanvas.Actions
{
	public class Condition : ConditionTask
	{
		[SerializeField]
		private pririTo.Execution execution;

		private string error = string.Empty;

		protected override string info
		{
			get
			{
				if (this.execution == null)
				{
					return "Condition";
				}
				return this.execution.gameObject.name + " - Condition";
			}
		}

		protected override bool OnCheck()
		{
			pririTo.ICondition condition = this.execution as pririTo.ICondition;
			return condition != null && condition.Check();
		}
	}
}
