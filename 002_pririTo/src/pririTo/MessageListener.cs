/*
 * Subscribes to a named Messenger message while enabled and relays each broadcast to the
 * components in targets. parameterType decides which Messenger overload is used, and the matching
 * Execute overload is chosen by the delegate type. Destroyed targets are skipped, as are those
 * lacking the needed interface.
 */
using UnityEngine;
using System.Collections.Generic;
using pririTo;

namespace pririTo
{
	public class MessageListener : MonoBehaviour
	{
		/// <summary>
		/// messageName and parameterType must not change while enabled, since OnDisable removes the
		/// listener using their current values.
		/// </summary>
		public string messageName;
		public Enums.SystemType parameterType;
		public List<Component> targets = new List<Component>();
		
		void OnEnable()
		{
			// At most one branch matches, so at most one listener is registered per enable; other
			// SystemType values register nothing.
			if(parameterType == pririTo.Enums.SystemType.None)
				Messenger.AddListener(messageName, Execute);
			
			if(parameterType == pririTo.Enums.SystemType.Int)
				Messenger.AddListener<int>(messageName, Execute);
			
			if(parameterType == pririTo.Enums.SystemType.Float)
				Messenger.AddListener<float>(messageName, Execute);
			
			if(parameterType == pririTo.Enums.SystemType.String)
				Messenger.AddListener<string>(messageName, Execute);
		
			if(parameterType == pririTo.Enums.SystemType.Bool)
				Messenger.AddListener<bool>(messageName, Execute);

			if(parameterType == pririTo.Enums.SystemType.Object)
				Messenger.AddListener<object>(messageName, Execute);
		}
		
		void OnDisable()
		{
			// Mirrors OnEnable branch for branch so the same delegate is removed; a disabled
			// listener receives nothing.
			if(parameterType == pririTo.Enums.SystemType.None)
				Messenger.RemoveListener(messageName, Execute);
			
			if(parameterType == pririTo.Enums.SystemType.Int)
				Messenger.RemoveListener<int>(messageName, Execute);
			
			if(parameterType == pririTo.Enums.SystemType.Float)
				Messenger.RemoveListener<float>(messageName, Execute);
			
			if(parameterType == pririTo.Enums.SystemType.String)
				Messenger.RemoveListener<string>(messageName, Execute);
			
			if(parameterType == pririTo.Enums.SystemType.Bool)
				Messenger.RemoveListener<bool>(messageName, Execute);	

			if(parameterType == pririTo.Enums.SystemType.Object)
				Messenger.RemoveListener<object>(messageName, Execute);
		}
		
		public void AddTarget(Component comp)
		{
			targets.Add(comp);
		}
		
		public void RemoveTarget(Component comp)
		{
			targets.Remove(comp);
		}
		
		void Execute()
		{
			foreach(Component comp in targets)
			{
				// Unity's overloaded null check also catches targets destroyed after being added;
				// parameterless messages need IExecuteable.
				if(comp != null)
					if(comp is IExecuteable)
						(comp as IExecuteable).Execute();
			}
		}
		
		void Execute(int value)
		{
			foreach(Component comp in targets)
			{
				// Payload messages go only to targets implementing IExecuteableParam; an
				// IExecuteable-only target gets nothing here.
				if(comp != null)
					if(comp is IExecuteableParam)
						(comp as IExecuteableParam).Execute(value);
			}
		}
		
		void Execute(float value)
		{
			foreach(Component comp in targets)
			{
				if(comp != null)
					if(comp is IExecuteableParam)
						(comp as IExecuteableParam).Execute(value);
			}
		}
		
		void Execute(string value)
		{
			foreach(Component comp in targets)
			{
				if(comp != null)
					if(comp is IExecuteableParam)
						(comp as IExecuteableParam).Execute(value);
			}
		}
		
		void Execute(bool value)
		{
			foreach(Component comp in targets)
			{
				if(comp != null)
					if(comp is IExecuteableParam)
						(comp as IExecuteableParam).Execute(value);
			}
		}

		void Execute(object value)
		{
			foreach(Component comp in targets)
			{
				if(comp != null)
					if(comp is IExecuteableParam)
						(comp as IExecuteableParam).Execute(value);
			}
		}
	}
}
