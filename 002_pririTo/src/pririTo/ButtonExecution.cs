/*
 * Lets a scene setup turn the static button-interaction flag in ButtonBase on or off as an
 * Execution step; the flag affects every button at once.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class ButtonExecution : Execution 
	{
		public Operation operation;
		
		public enum Operation
		{
			ActivateButtonInteraction,
			DeactivateButtonInteraction
		}
		
		public override void Execute()
		{
			if(operation == Operation.ActivateButtonInteraction)
				ButtonBase.ActivateButtonInteraction();

			if(operation == Operation.DeactivateButtonInteraction)
				ButtonBase.DeactivateButtonInteraction();
		}
	}
}
