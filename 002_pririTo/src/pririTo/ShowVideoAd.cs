/*
 * Asks the AdManager singleton to show a video ad in adSpace.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class ShowVideoAd : Execution 
	{
		public string adSpace;

		public override void Execute()
		{
			Singleton<AdManager>.instance.ShowVideoAd(adSpace);
		}
	}
}
