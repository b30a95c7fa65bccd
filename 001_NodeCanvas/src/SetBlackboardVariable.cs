/*
 * Writes stringValue into the assigned blackboard under variableName each time Execute runs.
 */
using pririTo;
using NodeCanvas;

public class SetBlackboardVariable : pririTo.Execution
{
	public Blackboard blackboard;

	public string variableName;

	public string stringValue;

	public override void Execute()
	{
		this.blackboard.SetDataValue(this.variableName, this.stringValue);
	}
}
