/*
 * Stores an int in two forms, an int and its string text, each produced by gCodec.nE from the
 * value and a random number in 99..9998 drawn for each instance. Reading passes both forms through
 * gCodec.nD and returns the result only when the two results match; otherwise it returns 0.
 */
using UnityEngine;
using System;

public class FakedSaveInt 
{
	private int _eValue;
    private int randomValue;
	
    private string _eStringValue = string.Empty;

	public FakedSaveInt()
    {
        System.Random rnd = new System.Random();
        randomValue = rnd.Next(99,9999);
		_eValue = gCodec.nE(0, randomValue);
        _eStringValue = gCodec.nE(0, randomValue).ToString();
	}
	
	public FakedSaveInt(int initValue)
    {
        System.Random rnd = new System.Random();
		randomValue = rnd.Next(99,9999);
        _eValue = gCodec.nE(initValue, randomValue);
        _eStringValue = gCodec.nE(initValue, randomValue).ToString();
	}
	
    private void setFakeValues(int fakeValue)
    {
    }

	public int eValue 
	{
    	get
    	{
			int intValue = gCodec.nD(_eValue, randomValue);
			int intStringValue = gCodec.nD(int.Parse(_eStringValue), randomValue);
			if (intValue == intStringValue)
				return intValue;
			else
				return 0;
    	}
    
    	set
    	{
			_eValue = gCodec.nE(value, randomValue);
			_eStringValue = gCodec.nE(value, randomValue).ToString();
            setFakeValues(value);
		}
	}
}
