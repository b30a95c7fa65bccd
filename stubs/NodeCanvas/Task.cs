// Replacement for the NodeCanvas framework: tasks (components) that a graph runs on its agent with its blackboard.
using System;
using System.Reflection;
using NodeCanvas.Variables;
using UnityEngine;

namespace NodeCanvas
{
	public abstract class Task : MonoBehaviour
	{
		[AttributeUsage(AttributeTargets.Class)]
		public class AgentTypeAttribute : Attribute
		{
			public readonly Type type;
			public AgentTypeAttribute(Type type) { this.type = type; }
		}

		private bool initialized;

		protected Component agent { get; private set; }
		protected Blackboard blackboard { get; private set; }

		protected virtual string info { get { return GetType().Name; } }

		protected virtual string OnInit() { return null; }

		// Binds the agent (its component of the AgentType, if the task names one), the blackboard and the
		// task's BB variables; OnInit runs once, and an error it returns fails the task.
		public bool Set(Component newAgent, Blackboard newBlackboard)
		{
			blackboard = newBlackboard;
			for (Type t = GetType(); t != typeof(Task); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					BBVariable variable = field.GetValue(this) as BBVariable;
					if (variable != null) variable.bb = newBlackboard;
				}
			AgentTypeAttribute agentType = (AgentTypeAttribute)Attribute.GetCustomAttribute(GetType(), typeof(AgentTypeAttribute));
			agent = agentType != null && newAgent != null ? newAgent.GetComponent(agentType.type) : newAgent;
			if (agentType != null && agent == null)
			{
				Debug.LogError(info + ": the agent has no " + agentType.type.Name);
				return false;
			}
			if (!initialized)
			{
				string error = OnInit();
				if (error != null)
				{
					Debug.LogError(info + ": " + error);
					return false;
				}
				initialized = true;
			}
			return true;
		}
	}

	public abstract class ActionTask : Task
	{
		public Status status { get; private set; } = Status.Resting;
		public float elapsedTime { get; private set; }

		// Starts the action (OnExecute), or updates it (OnUpdate) while it runs; returns its status.
		public Status ExecuteAction(Component agent, Blackboard blackboard)
		{
			if (status == Status.Running)
			{
				elapsedTime += Time.deltaTime;
				OnUpdate();
				return status;
			}
			if (!Set(agent, blackboard))
			{
				return status = Status.Failure;
			}
			elapsedTime = 0f;
			status = Status.Running;
			OnExecute();
			return status;
		}

		public void EndAction() { EndAction(true); }

		// Ends a running action with success or failure; null stops it without a result.
		public void EndAction(bool? success)
		{
			if (status != Status.Running) return;
			status = success == null ? Status.Resting : success.Value ? Status.Success : Status.Failure;
			OnStop();
		}


		protected virtual void OnExecute() { }
		protected virtual void OnUpdate() { }
		protected virtual void OnStop() { }
		// Nothing pauses an action here; subclasses may still override it.
		protected virtual void OnPause() { }
	}

	public abstract class ConditionTask : Task
	{
		public bool invert;

		public bool CheckCondition(Component agent, Blackboard blackboard)
		{
			return Set(agent, blackboard) && OnCheck() != invert;
		}

		protected abstract bool OnCheck();
	}

	public class NameAttribute : Attribute
	{
		public readonly string name;
		public NameAttribute(string name) { this.name = name; }
	}

	public class CategoryAttribute : Attribute
	{
		public readonly string category;
		public CategoryAttribute(string category) { this.category = category; }
	}

	public class DescriptionAttribute : Attribute
	{
		public readonly string description;
		public DescriptionAttribute(string description) { this.description = description; }
	}
}
