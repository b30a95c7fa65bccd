/*
 * Wraps a serialized pririTo.Execution as a graph action that runs it once and ends with success
 * at once, even when none is assigned; update, stop and pause do nothing.
 */
using pririTo;
using UnityEngine;

namespace NodeCanvas.Actions
{
	public class Execution : ActionTask
	{
		[SerializeField]
		private pririTo.Execution execution;
		private string error = string.Empty;

		protected override string info
		{
			get
			{
				if (execution == null)
				{
					return "Execution";
				}
				return execution.gameObject.name + " - Execution";
			}
		}

		protected override string OnInit()
		{
			return null;
		}

		protected override void OnExecute()
		{
			if (execution != null)
			{
				execution.Execute();
			}
			EndAction(true);
		}

		protected override void OnUpdate()
		{
		}

		protected override void OnStop()
		{
		}

		protected override void OnPause()
		{
		}
	}
}
