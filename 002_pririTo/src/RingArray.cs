/*
 * Holds up to a fixed number of Vector3 values in the order they were added. Once it is full, each
 * add shifts every element one slot toward the front, dropping the oldest, and writes the new one
 * last: a,b,c plus d gives b,c,d.
 */
using UnityEngine;


public class RingArray
{
    public Vector3 [] elements;
    public int elementsAdded;
    
    public RingArray(int count)
    {
        elements = new Vector3[count];
    }

    public void clear()
    {
        elements = new Vector3[elements.Length];
        elementsAdded = 0;
    }
    
    public void addElement(Vector3 element)
    {
        if (elementsAdded >= elements.Length)
        {
            Vector3[] newArray = elements;
            for (int i = 0; i < newArray.Length - 1; i++)
            {
                elements[i] = newArray[i + 1];
            }
            elements[elements.Length - 1] = element;
        }
        else
        {
            elements[elementsAdded] = element;
            elementsAdded++;
        }
    }
}
