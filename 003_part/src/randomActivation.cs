/*
 * Every randomDelay seconds, in FixedUpdate, may switch off the current object and switch on a
 * randomly chosen one from the list.
 */
using UnityEngine;

[System.Serializable]
public class randomActivation : MonoBehaviour 
{
	public GameObject[] randObjects; 
	public float randomDelay;
	public float delayVariation;
	
	private int lastRandomIndex; 
	private float timer;
	
	
	public void  Start (){
		// When the list is assigned but empty, it is filled with this object's children, all
		// switched off.
		if (!(randObjects == null) && randObjects.Length == 0)
		{
			randObjects = new GameObject[transform.childCount];
			
			int i = 0;
			foreach(Transform t in transform)
			{
				randObjects[i] = t.gameObject; 
				t.gameObject.active = false;	
				i++;
			}
		}
		
		lastRandomIndex = 0; 
		timer = 0;
	}
	
	
	public void  FixedUpdate (){
		if (timer >= randomDelay)
		{
			// delayVariation is the chance of skipping a swap: a value of 0.3 leads to a swap
			// about 70% of the time.
			if (!(Random.value <= delayVariation))
			{
				randObjects[lastRandomIndex].active = false;
				// The new index can equal the old one, leaving the same object shown.
				lastRandomIndex = Random.Range(0,randObjects.Length);
				randObjects[lastRandomIndex].active = true;
			}
			
			timer = 0;
		}
		
		timer = timer + Time.deltaTime;
	}
}
