/*
 * Stores an int twice, as an int and as string text, each run through gCodec.nE with a random
 * number in 99..9998 chosen for each instance. Reading runs both through gCodec.nD and returns the
 * value only if the two results match; otherwise it returns 0. The setter also keeps the raw value
 * in fakeValue.
 */
using UnityEngine;
using System;

public class SaveInt 
{
	private int _eValue;
    private int randomValue;
    private int fakeValue;
	
    private string _eStringValue = string.Empty;

	public SaveInt()
    {
        System.Random rnd = new System.Random();
        randomValue = rnd.Next(99,9999);
		_eValue = gCodec.nE(0, randomValue);
        _eStringValue = gCodec.nE(0, randomValue).ToString();
	}
	
	public SaveInt(int initValue)
    {
        System.Random rnd = new System.Random();
		randomValue = rnd.Next(99,9999);
        _eValue = gCodec.nE(initValue, randomValue);
        _eStringValue = gCodec.nE(initValue, randomValue).ToString();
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
            fakeValue = value;
        }
	}
}
