/*
 * Runs the assigned execution once, in Awake or in Start as startMethod picks; Awake fires before
 * other objects' Start.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class StartExecution : MonoBehaviour
	{
		public Enums.StartMethod startMethod;
		
		public Execution execution;
		
		void Awake ()  
		{
			if(startMethod == Enums.StartMethod.Awake)
				if(execution != null)
					execution.Execute();
		}
		
		void Start ()  
		{
			if(startMethod == Enums.StartMethod.Start)
				if(execution != null)
					execution.Execute();
		}
	}
}
