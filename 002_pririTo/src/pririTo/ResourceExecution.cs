/*
 * Changes one resource in the ResourceManager singleton by value, or sets it, or loads or saves
 * the resources; Load and Save ignore resourceId and value.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class ResourceExecution : Execution 
	{
		public string resourceId;
		
		public Operation operation;
		
		public int value;
		
		public enum Operation
		{
			Add,
			Sub,
			Set,
			Save,
			Load
		}
		
		public override void Execute()
		{
			if(operation == Operation.Add)
				Singleton<ResourceManager>.instance.addResourceValue(resourceId, value);
			
			if(operation == Operation.Sub)
				Singleton<ResourceManager>.instance.subResourceValue(resourceId, value);

			if(operation == Operation.Set)
				Singleton<ResourceManager>.instance.setResourceValue(resourceId, value);
			
			if(operation == Operation.Load)
				Singleton<ResourceManager>.instance.loadResources();
			
			if(operation == Operation.Save)
				Singleton<ResourceManager>.instance.saveResources();
		}
	}
}
