/*
 * Bobs this object up and down within ±pingPongHeight of where it started. A random start delay
 * and a random first direction put several copies out of step.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections;

[Serializable]
public class autoPingPongY : MonoBehaviour
{
	public float pingPongHeight;
	public float pingPongSpeed;
	public float pingPongDelayMax;
	private float currentHeight;
	private int currentDirection;

	public virtual IEnumerator Start()
	{
		int rnd;
		// While Start waits, Update runs with direction 0, so the object holds still until the
		// delay ends.
		if (this.pingPongDelayMax != 0) yield return new WaitForSeconds(Random.Range((float) 0, this.pingPongDelayMax));
		this.currentHeight = 0;
		rnd = Random.Range(0, 2);
		if (rnd == 0) rnd = -1;
		this.currentDirection = rnd;
	}

	public virtual void Update()
	{
		float step;
		if (!(this.currentHeight < this.pingPongHeight)) this.currentDirection = -1;
		if (!(this.currentHeight > - this.pingPongHeight)) this.currentDirection = 1;
		// Each step is height × speed × deltaTime, so a sweep from -height to +height takes
		// 2/speed seconds.
		step = this.pingPongHeight * Time.deltaTime * this.pingPongSpeed * this.currentDirection;
		this.currentHeight += step;
		// Translate defaults to local space, so the bob follows the object's tilt.
		this.transform.Translate(0, step, 0);
	}

	public virtual void Main()
	{
	}

}
