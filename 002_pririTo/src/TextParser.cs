/*
 * Replaces every registered key in a string with its value, one key after another. Adding a
 * duplicate key in AddKeyValue throws, because it uses Dictionary.Add.
 */
using UnityEngine;
using System.Collections.Generic;


public class TextParser
{
	private Dictionary<string, string> parsers;
	
	public TextParser ()
	{
		parsers =  new Dictionary<string, string>();
	}
	
	public void Clear()
	{
		parsers.Clear();
	}
	
	public void AddKeyValue(string key, string value)
	{
		parsers.Add(key, value);
	  
	}
	
	public string ParseText (string stringToParse )
	{
		foreach(string key in parsers.Keys)
		{
			stringToParse = stringToParse.Replace(key, parsers[key]);
		}
		
		return stringToParse;
	}
}
