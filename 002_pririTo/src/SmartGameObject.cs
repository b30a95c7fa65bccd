/*
 * Serializable reference that LoadObject resolves into a GameObject: by tag, by ObjectManager id,
 * or by the first loaded object of a named component type.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using pririTo;

[System.Serializable]
public class SmartGameObject
{
	public enum ReferenceType 
	{ 
		Reference, 
		ObjectTag, 
		ObjectManager, 
		Type, 
		Singleton 
	};

	public ReferenceType referenceType;
	public string tag;
	public string objectId;
	public string type;
	public GameObject value;
	
	/// <summary>
	/// Reference and Singleton leave value as assigned. A tag with no match sets value to null,
	/// while Type leaves it unchanged when nothing is found.
	/// </summary>
	public void LoadObject()
	{			
		if (referenceType == ReferenceType.ObjectTag)
		{
			value = GameObject.FindGameObjectWithTag(tag);
		}
		
		if (referenceType == ReferenceType.ObjectManager)
		{
			value = ObjectManager.getGameObject(objectId);
		}
		
		if (referenceType == ReferenceType.Type)
		{
			Type searchType = Type.GetType(type);			
			Component c = GameObject.FindObjectOfType(searchType) as Component;
			if (c != null) value = c.gameObject;
		}
	}
}
