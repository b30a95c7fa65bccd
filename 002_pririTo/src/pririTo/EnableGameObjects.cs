/*
 * Activates every listed GameObject when enableState is On and deactivates them for any other
 * state, via SetActive.
 */
using UnityEngine;
using System.Collections.Generic;
using pririTo;

namespace pririTo
{
	public class EnableGameObjects : Execution 
	{
		public Enums.EnableState enableState;
		
		public List<GameObject> gameObjects;

		public override void Execute()
		{
			foreach(GameObject go in gameObjects)
			{
				if(enableState == Enums.EnableState.On)
					go.SetActive(true);
				else
					go.SetActive(false);
			}
		}
	}
}
