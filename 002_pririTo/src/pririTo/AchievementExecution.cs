/*
 * Applies one achievement change to the AchievementManager singleton when the execution runs,
 * using achievementId as the key.
 */
using UnityEngine;

namespace pririTo{
	public class  AchievementExecution : Execution
	{
		public enum Operation{
			Complete,
			AddCount,
			ConditionTrue,
			ConditionFalse
		}

		/// <summary>
		/// Chooses the manager call: Complete and AddCount call their own methods, while
		/// ConditionTrue and ConditionFalse both call setConditionValue with a fixed flag.
		/// </summary>
		public Operation operation;
		public string achievementId;

		/// <summary>
		/// Each check is independent, but since operation holds one value, only one call is made
		/// per Execute.
		/// </summary>
		public override void Execute(){
			if(operation == Operation.Complete){
				Singleton<AchievementManager>.instance.completeAchievement(achievementId);
			}
		
			if(operation == Operation.AddCount){
				Singleton<AchievementManager>.instance.addCount(achievementId);
			}

			if(operation == Operation.ConditionTrue){
				Singleton<AchievementManager>.instance.setConditionValue(achievementId,true);
			}

			if(operation == Operation.ConditionFalse){
				Singleton<AchievementManager>.instance.setConditionValue(achievementId,false);
			}
		}
	}
}
