/*
 * Base for all scene actions: subclasses override Execute, which does nothing here. The static
 * helpers build a throwaway GameObject, add a T component, run it or read its ICondition result,
 * then destroy it.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class Execution : MonoBehaviour, IExecuteable
	{
		public virtual void Execute()
		{
			
		}
		
		public static void CreateExecution<T>() where T:Execution
		{
			GameObject go = new GameObject();
			Execution exec = go.AddComponent<T>() as Execution;
			exec.Execute();
			Destroy(go);
		}
		
		public static bool CheckCondition<T>() where T:Execution
		{
			GameObject go = new GameObject();
			Execution exec = go.AddComponent<T>() as Execution;
			
			if(exec is ICondition)
			{
				bool result = (exec as ICondition).Check();
				Destroy(go);
				return result;
			}
			
			DebugManager.LogError("CheckCondition", "Could not cast from Execution to ICondition - Type T must implement ICondition");
			
			Destroy(go);
			return false;
			
		}
	}
}
