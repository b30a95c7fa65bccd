/*
 * A state-machine state that first asks its agent to open a view by id and then runs its action
 * tasks through the base state. On exit it may ask the agent to close that view. Both requests go
 * to the agent's object by SendMessage. The view closes either always or only when the view
 * manager's last event is listed.
 */
using System;
using System.Collections.Generic;
using NodeCanvas;
using NodeCanvas.StateMachines;
using pririTo;
using UnityEngine;

[Description("Open a View and execute a number of Action Tasks OnEnter. All actions will be stoped OnExit. This state is Finished when all Actions are finished as well"), Name("View State"), AddComponentMenu("")]
public class FSMViewState : FSMActionState
{
	[SerializeField]
	public string viewId;

	[SerializeField]
	private List<string> closeViewOnEvent = new List<string>();

	public bool closeViewOnExit = true;

	private string receivedEvent;
	private bool initialized;

	public void OnCustomEvent(string receivedEvent)
	{
		this.receivedEvent = receivedEvent;
		Debug.Log("receivedEvent: " + receivedEvent);
	}

	protected override void Enter()
	{
		if (this.graphAgent == null)
		{
			return;
		}
		if (this.viewId.notNullOrEmpty())
		{
			DebugManager.Log(this, "State Enter: " + this.nodeName);
			this.graphAgent.SendMessage("OpenView", this.viewId);
		}
		base.Enter();
	}

	protected override void Exit()
	{
		if (this.graphAgent == null)
		{
			return;
		}
		if (this.viewId.notNullOrEmpty())
		{
			bool flag = false;
			if (this.closeViewOnExit)
			{
				flag = true;
			}
			else
			{
				// With closeViewOnExit off, the view closes only when the ViewManager's LastEvent
				// is in closeViewOnEvent, so an empty list keeps it open.
				ViewManager component = this.graphAgent.GetComponent<ViewManager>();
				if (this.closeViewOnEvent.Contains(component.LastEvent))
				{
					flag = true;
				}
			}
			if (flag && this.viewId.notNullOrEmpty() && this.graphAgent.gameObject.activeInHierarchy)
			{
				this.graphAgent.SendMessage("CloseView", this.viewId);
			}
			DebugManager.Log(this, "State Exit: " + this.nodeName);
		}
		base.Exit();
	}
}
