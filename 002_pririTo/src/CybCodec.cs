/*
 * Maps text through a fixed character table: AlphaCodeDecode swaps each table character for the
 * one at the mirrored position, and CleanString drops every character that is not in the table.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;

public class CybCodec
{
	
	private static string alphaStr = "+rstuvwxABCDE-=|_abcdefghqyzOPQRSTUVWXYZ1234567890FGHIJKLMNijklmnop,";
	
	public static string AlphaCodeDecode(String myString)
	{
		string 	bufString = string.Empty;
		for(int x=0; x < myString.Length; x++)
		{
			char actChar = myString[x];
			// Index 0 pairs with the last index, index 1 with the second to last, and so on.
			int actPos = alphaStr.IndexOf(actChar);
			// A character not in the table is kept as it is.
			bufString += actPos < 0 ? actChar : alphaStr[alphaStr.Length-1-actPos];
		}
		return (bufString);
	}
	
	public static string CleanString(String myString)
	{
		string 	bufString = string.Empty;
		for(int x=0; x < myString.Length; x++)
		{
			char actChar = myString[x];
			int actPos = alphaStr.IndexOf(actChar);
			if(actPos != -1)
			{
				bufString += actChar;
			}
		}
		return(bufString);
	}
	
}
