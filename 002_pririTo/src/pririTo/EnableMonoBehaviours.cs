/*
 * Sets enabled on every listed MonoBehaviour: true when enableState is On, false for any other
 * state.
 */
using UnityEngine;
using System.Collections.Generic;
using pririTo;

namespace pririTo
{
	public class EnableMonoBehaviours : Execution 
	{
		public Enums.EnableState enableState;
		
		public List<MonoBehaviour> monoBehaviours;

		public override void Execute()
		{
			foreach(MonoBehaviour mono in monoBehaviours)
			{
				if(enableState == Enums.EnableState.On)
					mono.enabled = true;
				else
					mono.enabled = false;
			}
		}
	}
}
