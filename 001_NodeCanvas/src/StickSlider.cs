/*
 * Loops a hint animation: after one second the stick glides to (200,-50,0), fades out, snaps back
 * to its start and fades in.
 */
using UnityEngine;
using System.Collections;

public class StickSlider : MonoBehaviour 
{
	
	public GameObject stick;
	
	private Vector3 startPos;
	
	// Use this for initialization
	void Start () 
	{
		
		startPos = stick.transform.localPosition;
		StartCoroutine(startAnimation());
	}
	
	IEnumerator startAnimation()
	{
		yield return new WaitForSeconds(1);
		
		TweenPosition.Begin(stick, 1, new Vector3(200,-50,0));
		
		yield return new WaitForSeconds(1);
		
		TweenAlpha.Begin(stick, 0.5f, 0);
		
		yield return new WaitForSeconds(0.5f);
		
		stick.transform.localPosition = startPos;
		
		TweenAlpha.Begin(stick, 0.33f, 1);
		
		// Each cycle starts a fresh coroutine, giving a loop of about 3.5 s.
		StartCoroutine(startAnimation());
	
	}
	
}
