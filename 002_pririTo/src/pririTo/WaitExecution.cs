/*
 * Runs onExecute at once, then onComplete after waitDuration seconds of scaled frame time; calling
 * Execute again while waiting restarts the timer.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class WaitExecution : Execution 
	{
		public float waitDuration;
		
		public Execution onExecute;
		public Execution onComplete;
		
		private float timer;
		private bool active;
		
		public override void Execute()
		{
			timer = 0;
			active = true;
			
			if(onExecute != null)
				onExecute.Execute();
		}
		
		void Update()
		{
			if(active)
			{
				timer += Time.deltaTime;
				
				if(timer >= waitDuration)
				{
					timer = 0;
					active = false;
					
					if(onComplete != null)
						onComplete.Execute();
				}
				
			}
		}
	}
}
