/*
 * Compares the current amount of resourceId from ResourceManager with compareValue using
 * compareType and runs executeOnSuccess or executeOnFail with the result, either when Execute is
 * called or at Start if executeOnStart is set.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class ResourceCondition : Execution, ICondition
	{
		public bool executeOnStart;
		public Execution executeOnSuccess;
		public Execution executeOnFail;
		
		public string resourceId;
		
		public int compareValue;
		
		public CustomDataType.CompareType compareType;

		void Start()
		{
			if(executeOnStart)
				Execute();
		}

		public override void Execute()
		{
			if(Check())
			{		
				if(executeOnSuccess != null)
					executeOnSuccess.Execute();
			}		
			else
			{		
				if(executeOnFail != null)
					executeOnFail.Execute();
			}
		}
		
		public bool Check()
		{
			// Each rule reads the value anew and only the branch matching compareType can return
			// true; for example Greater with compareValue 5 is true for 6 and false for 5. A
			// compareType outside these six falls through to false.
			if(compareType == CustomDataType.CompareType.Equal && Singleton<ResourceManager>.instance.getResourceValue(resourceId) == compareValue)
				return true;

			if(compareType == CustomDataType.CompareType.NotEqual && Singleton<ResourceManager>.instance.getResourceValue(resourceId) != compareValue)
				return true;
				
			if(compareType == CustomDataType.CompareType.Greater && Singleton<ResourceManager>.instance.getResourceValue(resourceId) > compareValue)
				return true;

			if(compareType == CustomDataType.CompareType.Smaller && Singleton<ResourceManager>.instance.getResourceValue(resourceId) < compareValue)
				return true;
				
			if(compareType == CustomDataType.CompareType.GreaterOrEqual && Singleton<ResourceManager>.instance.getResourceValue(resourceId) >= compareValue)
				return true;

			if(compareType == CustomDataType.CompareType.SmallerOrEqual && Singleton<ResourceManager>.instance.getResourceValue(resourceId) <= compareValue)
				return true;
			
			return false;
		}
	}
}
