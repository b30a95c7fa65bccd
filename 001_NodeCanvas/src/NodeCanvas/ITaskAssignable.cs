using UnityEngine;

namespace NodeCanvas{

	///Use this interface on any Node that needs to assign a Task
	public interface ITaskAssignable{
		Task task{get; set;}
		/// <summary>
		/// Read-only Unity object form of the task, kept alongside the live task.
		/// </summary>
		Object serializedTask{get;}
	}
}
