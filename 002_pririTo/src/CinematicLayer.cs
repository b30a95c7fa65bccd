/*
 * Fades a layer in and out through the colors inherited from ColorManager, moving alpha between 0
 * and 1 each frame and hiding rootObject once alpha reaches 0.
 */
using UnityEngine;
using pririTo;

public class CinematicLayer : ColorManager {

	public static CinematicLayer instance;
	
	public float fadeDuration;
	
	public GameObject rootObject;
	public bool activateLayerOnStart;
	
	private float alpha = 0.0f;
	private float fadeSpeed = 0.0f;
	

	// Use this for initialization
	void Awake ()
	{
		DiagnosticManager.AwakeBegin(this) ;
		instance = this;
		DiagnosticManager.AwakeEnd(this) ;	
	}
	
	void Start()
	{
		DiagnosticManager.StartBegin(this);
		if(initOnStart)init();
		
		if(activateLayerOnStart)
		{
			alpha = 1;
			rootObject.SetActive(true);
		}
		DiagnosticManager.StartEnd(this) ;
	}
	
	public void fadeIn()
	{
		// A fadeDuration of 2 gives a change of 0.5 per second.
		fadeSpeed = 1.0f / fadeDuration;
		rootObject.SetActive(true);
	}
	
	public void fadeOut()
	{
		fadeSpeed = -1.0f / fadeDuration;
		rootObject.SetActive(true);
	}
	
	void Update()
	{
		if(fadeSpeed != 0)
		{
			alpha += Time.deltaTime * fadeSpeed;
			
			if(alpha >= 1)
			{
				alpha = 1;
				fadeSpeed = 0;	
			}
			
			if(alpha <= 0)
			{
				alpha = 0;
				fadeSpeed = 0;
				// The root is deactivated only at full fade-out; fading in leaves it active.
				rootObject.SetActive(false);	
			}
			
			fadeByValue(alpha);
		}
	}
}
