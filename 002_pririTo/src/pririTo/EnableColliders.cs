/*
 * Switches every collider in the list on when enableState is On, and off for any other state.
 */
using UnityEngine;
using System.Collections.Generic;
using pririTo;

namespace pririTo
{
	public class EnableColliders : Execution 
	{
		public Enums.EnableState enableState;
		
		public List<Collider> colliders;

		public override void Execute()
		{
			foreach(Collider col in colliders)
			{
				if(enableState == Enums.EnableState.On)
					col.enabled = true;
				else
					col.enabled = false;
			}
		}
	}
}
