/*
 * Keeps a fixed-size ring of floats that overwrites the oldest slot once the index wraps, and
 * averages over the whole array. Unfilled slots count as 0, so four slots with one added 8 average
 * to 2.
 */
using UnityEngine;

public class Interpolator
{
	private float [] floatArray;
	private int floatIndex;
	
	public Interpolator()
	{
	
	}
	
	public void createFloatArray(int count)
	{
		floatArray = new float[count];
		for (int i=0;i<floatArray.Length;i++)
		{
			floatArray[i] = 0;
		}
	}
	
	public void addFloat(float val)
	{
		floatArray[floatIndex] = val;
		floatIndex++;
		if (floatIndex >= floatArray.Length)
		{
			floatIndex = 0;
		}
	}
	
	public float getAvarageFloat()
	{
		float val = 0;
		for (int i=0;i<floatArray.Length;i++)
		{
			val += floatArray[i];
		}
		
		return val / (float)floatArray.Length;
	}
}
