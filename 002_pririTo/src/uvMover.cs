/*
 * Scrolls the main texture offset of objectUV's shared material at speedX and speedY units per
 * second. Each axis wraps so it stays between -1 and 1. Because the material is shared, every
 * renderer using it scrolls too.
 */
using UnityEngine;

public class uvMover : MonoBehaviour {

	public GameObject objectUV;
	
	public float speedX;
	public float speedY;
	
	private float positionX;
	private float positionY;
	
	private Material material;
	
	void Start()
	{
		DiagnosticManager.StartBegin( this );
		material = objectUV.renderer.sharedMaterial;
		// Resets the offset to match the position fields, which start at zero.
		material.mainTextureOffset = new Vector2(0, 0);
		DiagnosticManager.StartEnd( this );
	}


	// Update is called once per frame
	void Update () {
	
	if(speedX < 0)
	{
		positionX += speedX*Time.deltaTime;
			if(positionX <= -1)
			{
				positionX++;
			}
	} else {
		positionX += speedX*Time.deltaTime;
			// Example: position 0.9 with speed 0.3 and a 0.5 s frame reaches 1.05 and wraps to
			// 0.05.
			if(positionX >= 1)
			{
				positionX--;
			}
	}
	if(speedY < 0)
	{
		positionY += speedY*Time.deltaTime;
		if(positionY <= -1)
		{
			positionY++;
		}
	} else {
		positionY += speedY*Time.deltaTime;
		if(positionY >= 1)
		{
			positionY--;
		}
	}	
	material.mainTextureOffset = new Vector2(positionX, positionY);
	}
}
