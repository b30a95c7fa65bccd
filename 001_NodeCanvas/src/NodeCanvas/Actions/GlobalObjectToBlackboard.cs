/*
 * Copies an object either way between the ObjectManager global store and the blackboard.
 * SetBlackboardObject reads globalObjectId into blackboardObjectId, and SetGlobalObject writes the
 * blackboard entry back under globalObjectId. The action always ends with success.
 */
namespace NodeCanvas.Actions
{
	public class GlobalObjectToBlackboard : ActionTask
	{
		public enum Operation
		{
			SetBlackboardObject,
			SetGlobalObject
		}

		public Operation operation;
		public string globalObjectId;
		public string blackboardObjectId;

		protected override string info
		{
			get
			{
				return "GlobalObjectManager <--> Blackboard";
			}
		}

		protected override string OnInit()
		{
			return null;
		}

		protected override void OnExecute()
		{
			if (operation == Operation.SetBlackboardObject)
			{
				blackboard.SetDataValue(blackboardObjectId, ObjectManager.getObject(globalObjectId));
			}
			if (operation == Operation.SetGlobalObject)
			{
				ObjectManager.addObject(globalObjectId, blackboard.GetDataValue<object>(blackboardObjectId));
			}
			EndAction(true);
		}
	}
}
