/*
 * Execution whose one operation, GiveDailyReward, passes giftName to the DailyGiftManager
 * singleton's GiveDailyGift.
 */
using UnityEngine;

namespace pririTo
{
	public class DailyGiftExecution : Execution 
	{
		public Operation operation;

		public string giftName;

		public enum Operation {GiveDailyReward};
		
		public override void Execute () 
		{
			switch (operation)
			{
			case Operation.GiveDailyReward:

				DailyGiftManager.instance.GiveDailyGift(giftName);

				break;
			}
		}
	}
}
