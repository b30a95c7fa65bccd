/*
 * Turns inspector-edited name/value lists into one dictionary per list identifier, built once and
 * handed out by getMapper.
 */
using UnityEngine;
using System.Collections.Generic;

public class NameValueMapper : MonoBehaviour {

	[System.Serializable]
	public class NameValuePair {
		public string name;
		public string values;
	}

	[System.Serializable]
	public class NameValueList {
		public string identifier;
		public List<NameValuePair> nameValueCollection = new List<NameValuePair>(); 
	}
	
	public NameValueList[] nameValueLists;
	
	private Dictionary< string, Dictionary<string, string> > valueMappers = new Dictionary<string, Dictionary<string, string>>();

	void Awake()
	{
		// A non-empty map means it is already built, so the extra Awake call from getMapper does
		// not re-add entries and throw.
		if(valueMappers.Count > 0) return;
		foreach(NameValueList nameValueList in nameValueLists)
		{

			Dictionary<string, string> valueMapper = new Dictionary<string, string>();
			
			foreach(NameValuePair nameValue in nameValueList.nameValueCollection)
			{
				
				// A repeated name in one list, or a repeated identifier, makes Add throw.
				valueMapper.Add(nameValue.name, nameValue.values);
			}
	
			valueMappers.Add(nameValueList.identifier, valueMapper);
		}
		
		pririTo.DebugManager.Log(this, "Awake value mappers count: " + valueMappers.Count); 
		
	}
	
	public Dictionary<string, string> getMapper(string identifier)
	{
		pririTo.DebugManager.Log(this, "getMapper");
		// A caller's Awake may run before this one.
		Awake();
		if(valueMappers.ContainsKey(identifier))
		{
			// The stored dictionary itself is returned, so a caller's edits show up for later
			// callers.
			return valueMappers[identifier];
		}
		
		pririTo.DebugManager.Log(this, "NONE");
		
		// A miss returns a fresh empty dictionary, not null.
		return new Dictionary<string, string>();
	}

}
