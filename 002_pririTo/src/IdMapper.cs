/*
 * Builds a dictionary that maps each record's id to its id_android; the other platform fields are
 * not read.
 */
using UnityEngine;
using System.Collections.Generic;

public class IdMapper {
	
	[System.Serializable]
	public class IdPair {
		public string id;
		public string id_ios;
		public string id_android;
		public string id_amazon;
		public string id_wphone;
	}
	
	public IdMapper() 
	{
		
	}
	
	public static Dictionary<string, string> MapIds(IdPair[] ids)
	{
		Dictionary<string, string> idMap = new Dictionary<string, string>();
		
		foreach(IdPair id  in ids)
		{
			// A repeated id makes Add throw.
			idMap.Add(id.id, id.id_android);
		}
		
		return idMap;
		
	}
	
}
