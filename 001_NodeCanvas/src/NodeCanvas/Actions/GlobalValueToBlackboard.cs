/*
 * Moves a value either way between the GlobalValueManager singleton and the blackboard.
 * SetBlackboardValue copies GetData(globalValueId) into blackboardValueId, and SetGlobalValue
 * stores the blackboard value under globalValueId. The action succeeds in both cases and does no
 * check of the ids itself.
 */
using pririTo;

namespace NodeCanvas.Actions
{
	public class GlobalValueToBlackboard : ActionTask
	{
		public enum Operation
		{
			SetBlackboardValue,
			SetGlobalValue
		}

		public Operation operation;
		public string globalValueId;
		public string blackboardValueId;

		protected override string info
		{
			get
			{
				return "GlobalValueManager <--> Blackboard";
			}
		}

		protected override string OnInit()
		{
			return null;
		}

		protected override void OnExecute()
		{
			if (operation == Operation.SetBlackboardValue)
			{
				blackboard.SetDataValue(blackboardValueId, Singleton<GlobalValueManager>.instance.GetData(globalValueId));
			}
			if (operation == Operation.SetGlobalValue)
			{
				Singleton<GlobalValueManager>.instance.SetData(globalValueId, blackboard.GetDataValue<object>(blackboardValueId));
			}
			EndAction(true);
		}
	}
}
