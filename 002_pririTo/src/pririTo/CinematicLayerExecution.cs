/*
 * Starts a fade in or fade out on the shared CinematicLayer instance, chosen by operation.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class CinematicLayerExecution : Execution 
	{
		public Operation operation;
		
		public enum Operation
		{
			FadeOut,
			FadeIn
		}

		public override void Execute()
		{
			if(operation == Operation.FadeIn)
				CinematicLayer.instance.fadeIn();
			
			if(operation == Operation.FadeOut)
				CinematicLayer.instance.fadeOut();
		}
	}
}
