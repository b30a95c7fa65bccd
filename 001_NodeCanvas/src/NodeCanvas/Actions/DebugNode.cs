/*
 * Graph action that either logs a message tagged with the agent's name or pauses the editor, then
 * always ends with success.
 */
using UnityEngine;
using NodeCanvas.Variables;


namespace NodeCanvas.Actions
{
	public class DebugNode : ActionTask {

        public enum Operation
		{
			Log,
			Pause
		}

        public Operation operation;
        public string logPrefix;
		public BBString logText;

		protected override string info{
			get {return "Debug";}
		}

		protected override string OnInit(){
			return null;
		}

		protected override void OnExecute(){

			if (operation == Operation.Log){
				var agentInfo = "GraphLog: ";
				if (agent != null) {
                    agentInfo += agent.name;
                }
				// For example, agent Bot with prefix A and text hi gives GraphLog: Bot - A: hi.
				agentInfo += " - " + logPrefix + ": " + logText.value;
                pririTo.DebugManager.Log(this,agentInfo);
			}

			if (operation == Operation.Pause) {
				Debug.Break();
			}

			EndAction(true);
		}
	}
}
