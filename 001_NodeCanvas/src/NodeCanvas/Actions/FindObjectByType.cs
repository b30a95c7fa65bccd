/*
 * Finds a component by the type named in typeName and stores the component, its game object or its
 * transform in the blackboard under blackboardObjectId, then ends with success. It ends with
 * failure when no component is found.
 */
using System;
using UnityEngine;
using pririTo;

namespace NodeCanvas.Actions
{
	public class FindObjectByType : ActionTask
	{
		public enum Operation
		{
			Transform,
			GameObject,
			Component
		}

		public string typeName;
		public string blackboardObjectId;
		public Operation saveAs;

		protected override string info
		{
			get
			{
				return "Find object by type and save to Blackboard";
			}
		}

		protected override string OnInit()
		{
			return null;
		}

		protected override void OnExecute()
		{
			// typeName must be a name that Type.GetType can resolve, such as a namespace-qualified
			// name of a type in the calling assembly.
			Type type = Type.GetType(typeName);
			Component component = UnityEngine.Object.FindObjectOfType(type) as Component;
			if (component == null)
			{
				// When no live object has the type, falls back to
				// hlpManager.gObject.initializeManagerAndGetScript with the same type.
				component = (hlpManager.gObject.initializeManagerAndGetScript(type) as Component);
			}
			if (component == null)
			{
				DebugManager.LogError(this, "No Component fount with name: " + typeName);
				EndAction(false);
				return;
			}
			if (saveAs == Operation.GameObject)
			{
				blackboard.SetDataValue(blackboardObjectId, component.gameObject);
			}
			if (saveAs == Operation.Component)
			{
				blackboard.SetDataValue(blackboardObjectId, component);
			}
			if (saveAs == Operation.Transform)
			{
				blackboard.SetDataValue(blackboardObjectId, component.transform);
			}
			EndAction(true);
		}
	}
}
