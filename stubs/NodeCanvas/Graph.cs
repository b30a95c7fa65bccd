// Replacement for the NodeCanvas framework: graphs that run their tasks on an agent with a blackboard, the
// agent's event relay, and the FSM with its states and transitions.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace NodeCanvas
{
	public abstract class Graph : MonoBehaviour, ITaskSystem
	{
		public Component agent { get; set; }
		public Blackboard blackboard { get; set; }
		public float elapsedTime { get; private set; }
		public bool isRunning { get; private set; }

		// A graph whose agent is set before Start starts by itself, as its owner would start it.
		protected void Start()
		{
			if (agent != null && !isRunning) StartGraph(agent, blackboard);
		}

		public void StartGraph(Component agent, Blackboard blackboard)
		{
			this.agent = agent;
			this.blackboard = blackboard;
			AgentUtilities utilities = agent.GetComponent<AgentUtilities>();
			if (utilities == null) utilities = agent.gameObject.AddComponent<AgentUtilities>();
			utilities.graphs.Add(this);
			elapsedTime = 0f;
			isRunning = true;
			OnGraphStarted();
		}


		protected void Update()
		{
			if (!isRunning) return;
			elapsedTime += Time.deltaTime;
			OnGraphUpdate();
		}

		// The event goes to the agent, whose AgentUtilities hands it to every graph running on it.
		public void SendEvent(string eventName)
		{
			agent.gameObject.SendMessage("OnCustomEvent", eventName, SendMessageOptions.DontRequireReceiver);
		}

		public void SendTaskOwnerDefaults()
		{
			foreach (Task task in GetComponentsInChildren<Task>(true)) task.Set(agent, blackboard);
		}

		internal virtual void OnEvent(string eventName) { }
		protected virtual void OnGraphStarted() { }
		protected virtual void OnGraphUpdate() { }
	}

	// Sits on a graph's agent and hands the OnCustomEvent message to the graphs running on it.
	public class AgentUtilities : MonoBehaviour
	{
		internal List<Graph> graphs = new List<Graph>();

		public void OnCustomEvent(string eventName)
		{
			foreach (Graph graph in graphs.ToArray()) graph.OnEvent(eventName);
		}
	}
}

namespace NodeCanvas.StateMachines
{
	public class FSM : Graph
	{
		// The first state is the one the FSM starts in.
		public List<FSMState> states = new List<FSMState>();
		public FSMState currentState { get; private set; }

		public void EnterState(FSMState state)
		{
			if (currentState != null) currentState.ExitState();
			currentState = state;
			if (state != null) state.EnterState(this);
		}

		protected override void OnGraphStarted()
		{
			if (states.Count > 0) EnterState(states[0]);
		}

		protected override void OnGraphUpdate()
		{
			if (currentState != null) currentState.UpdateState();
		}


		internal override void OnEvent(string eventName)
		{
			if (currentState != null) currentState.OnEvent(eventName);
		}
	}

	// A transition: taken on its event, or else when its condition holds; with neither, once its state has finished.
	[Serializable]
	public class FSMConnection
	{
		public FSMState targetState;
		public ConditionTask condition;
		public string eventName;
	}

	public abstract class FSMState : MonoBehaviour, IState
	{
		public List<FSMConnection> outConnections = new List<FSMConnection>();
		public FSM FSM { get; private set; }
		public float elapsedTime { get; private set; }
		// Running while the state works, Success once it has finished.
		public Status status { get; protected set; } = Status.Resting;
		public string nodeName { get { return name; } }
		protected Component graphAgent { get { return FSM != null ? FSM.agent : null; } }
		protected Blackboard graphBlackboard { get { return FSM != null ? FSM.blackboard : null; } }

		internal void EnterState(FSM fsm)
		{
			FSM = fsm;
			elapsedTime = 0f;
			status = Status.Running;
			Enter();
		}

		internal void UpdateState()
		{
			elapsedTime += Time.deltaTime;
			if (status == Status.Running) Stay();
			foreach (FSMConnection connection in outConnections)
				if (string.IsNullOrEmpty(connection.eventName) && (connection.condition != null ? connection.condition.CheckCondition(graphAgent, graphBlackboard) : status != Status.Running))
				{
					FSM.EnterState(connection.targetState);
					return;
				}
		}

		// The state's own OnCustomEvent (if it has one) hears the event first.
		internal void OnEvent(string eventName)
		{
			MethodInfo method = GetType().GetMethod("OnCustomEvent", new Type[] { typeof(string) });
			if (method != null) method.Invoke(this, new object[] { eventName });
			foreach (FSMConnection connection in outConnections)
				if (connection.eventName == eventName && (connection.condition == null || connection.condition.CheckCondition(graphAgent, graphBlackboard)))
				{
					FSM.EnterState(connection.targetState);
					return;
				}
		}

		internal void ExitState()
		{
			Exit();
			status = Status.Resting;
		}

		protected virtual void Enter() { }
		protected virtual void Stay() { }
		protected virtual void Exit() { }
	}

	// Runs its actions on enter and updates them while it stays; it has finished when all have ended, and
	// those still running are stopped on exit.
	public class FSMActionState : FSMState
	{
		public List<ActionTask> actions = new List<ActionTask>();
		private List<ActionTask> ended = new List<ActionTask>();

		protected override void Enter()
		{
			ended.Clear();
			Stay();
		}

		protected override void Stay()
		{
			foreach (ActionTask action in actions)
				if (!ended.Contains(action) && action.ExecuteAction(graphAgent, graphBlackboard) != Status.Running) ended.Add(action);
			if (ended.Count == actions.Count) status = Status.Success;
		}

		protected override void Exit()
		{
			foreach (ActionTask action in actions) action.EndAction(null);
		}
	}
}
