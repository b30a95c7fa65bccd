/*
 * Picks random entries from a list filled either with a consecutive int range or with arbitrary
 * objects. With isShrinkList set, each pick is removed, so draws never repeat, and once the list
 * is empty GetObject returns null.
 */
using UnityEngine;
using System.Collections;

public class RandomSelector 
{
    private int minValue;
    private int maxValue;
    public bool isShrinkList { get; set; }

    private ArrayList randomList;

    public RandomSelector()
	{
		randomList = new ArrayList();
	}
	
	/// <summary>
	/// The range excludes maxValue, so (2, 5) adds 2, 3 and 4. A minimum above the maximum is
	/// lowered to it, which leaves the list empty.
	/// </summary>
	public RandomSelector(int minValue, int maxValue)
    {
        if (minValue > maxValue)
            minValue = maxValue;
            
		this.minValue = minValue;
		this.maxValue = maxValue;

		randomList = new ArrayList();
        
        int length = maxValue - minValue;
        int val = minValue;

        for (int i = 0; i < length; i++)
        {
            randomList.Add(val);
            val ++;
            Debug.Log("arrayValue: " + val);
        }
	}

    public void AddObject(object value)
    {
        randomList.Add(value);
    }

    public void RemoveObjectAt(int index)
    {
        if (index >= 0 && index < randomList.Count)
            randomList.RemoveAt(index);
    }

    public void RemoveObject(object value)
    {
        randomList.Remove(value);
    }

    public object GetObject()
    {
        int count = randomList.Count;
        object returnVal = null;
        if (count == 0)
            return returnVal;

        int randomNumber = Random.Range(0, count);
        returnVal = randomList[randomNumber];
        
        if (isShrinkList)
            randomList.RemoveAt(randomNumber);
        
        return returnVal;
    }
}
