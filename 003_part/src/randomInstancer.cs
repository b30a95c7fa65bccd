using UnityEngine;

[System.Serializable]
public class randomInstancer : MonoBehaviour {

	//your object which should be instanced
	public GameObject instanceType;
	//object is instanced every x seconds
	public float instanceDelay;
	//change the propability of spawning the instance
	public float instanceVariation;
	//time in seconds where the instance should be destroyed
	public float destroyAfter;
	private float timer = 0;


    public void FixedUpdate() {
		// The timer is checked before it is incremented. A spawn chance is taken once per elapsed
		// delay, even when nothing spawns.
		if(timer >= instanceDelay){
			// The spawn chance is about 1 - instanceVariation. For example, 0.3 gives roughly a
			// 70% chance. A value of 1 or more never spawns.
			if(Random.value > instanceVariation){
				GameObject newInstance = (GameObject)Instantiate(instanceType, transform.position, transform.rotation);
				// Every instance has a fixed lifetime. A destroyAfter of 0 removes it at the end
				// of the frame.
				Destroy(newInstance, destroyAfter);
			}
			timer = 0;
		}
		timer += Time.deltaTime;
	}
}
