/*
 * Serializable reference that LoadObject resolves into a Component: by tag plus component type
 * name, by ObjectManager id, or by type. A type not present in the scene is created from its
 * managers prefab through hlpManager.gObject.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using pririTo;

namespace pririTo
{
	[System.Serializable]
	public class SmartComponent
	{
		private enum ReferenceType 
		{ 
			Reference, 
			ObjectTag, 
			ObjectManager, 
			Type, 
			Singleton 
		};
		
		[SerializeField]
		private ReferenceType referenceType;
		[SerializeField]
		private string tag;
		[SerializeField]
		private string objectId;
		[SerializeField]
		private string type;

		public Component value;

		public SmartComponent()
		{
		}

		public void LoadObject()
		{			
			if (referenceType == ReferenceType.ObjectTag)
			{
				GameObject obj = GameObject.FindGameObjectWithTag(tag);
				// Throws NullReferenceException when no active object has the tag, since obj is
				// then null.
				value = obj.GetComponent(type) as Component;
			}

			if (referenceType == ReferenceType.ObjectManager)
			{
				value = ObjectManager.getObject(objectId) as Component;
			}

			if (referenceType == ReferenceType.Type)
			{
				Type searchType = Type.GetType(type);
				value = GameObject.FindObjectOfType(searchType) as Component;

				//manager initializing code
				if (value == null) //if not found in the scene - special case - try to load manager from resources
				{
					// Yields null when no prefab exists at managers/<type name>.
					value = hlpManager.gObject.initializeManagerAndGetScript(searchType) as Component;
				}
			}
		}
	}
}
