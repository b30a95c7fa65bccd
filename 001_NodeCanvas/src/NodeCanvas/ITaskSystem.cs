using UnityEngine;

namespace NodeCanvas{

	/// <summary>
	/// Required Methods and members for a class to qualify as a Task System
	/// </summary>
	public interface ITaskSystem{
		/// <summary>
		/// Context that a task system gives its tasks: blackboard, agent, elapsed time and events.
		/// </summary>
		Blackboard blackboard {get;}
		Component agent {get;}
		float elapsedTime {get;}
		void SendEvent(string eventName);
		void SendTaskOwnerDefaults();
	}

}
