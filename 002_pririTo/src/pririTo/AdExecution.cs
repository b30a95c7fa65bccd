/*
 * Asks the AdManager singleton to show or to cache an ad for the configured adSpace, depending on
 * operation.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class AdExecution : Execution 
	{
		public string adSpace;
		
		public Operation operation;
		
		public enum Operation
		{
			ShowAd,
			CacheAd
		}

		public override void Execute()
		{
			if(operation == Operation.ShowAd)
				Singleton<AdManager>.instance.ShowAd(adSpace);
			
			if(operation == Operation.CacheAd)
				Singleton<AdManager>.instance.CacheAd(adSpace);
		}
	}
}
