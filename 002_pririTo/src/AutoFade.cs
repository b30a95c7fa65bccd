/*
 * Fades one material's alpha toward fadeTarget at a constant rate, keeping the RGB captured in
 * Start. Start picks the material (the object's shared or per-renderer material unless one is
 * assigned) and can force a start alpha. Update steps the alpha until it reaches the target, and
 * fadeTo re-arms it.
 */
using UnityEngine; 

public class AutoFade : MonoBehaviour {
	
	public GameObject objectToFade;
	public Material materialToFade;
	public bool useSharedmaterial = false;
	
	public bool autoStart = true;
	bool activated;
	
	public float duration;
	public float fadeTarget;
	
	public bool useCostumStartValue;
	public float costumStartValue;
	
	Color startColor;
	float currentAlpha;
	
	void Start () {
		if(objectToFade == null) {
			objectToFade = gameObject;	
		}
		
		if(materialToFade == null) {
			if(useSharedmaterial) {
			materialToFade = objectToFade.renderer.sharedMaterial;
			} else {
			materialToFade = objectToFade.renderer.material;		
			}
		}

		if (useCostumStartValue) {
			
			startColor = materialToFade.color;
			costumStartValue = Mathf.Clamp(costumStartValue, 0f, 1f);
			materialToFade.color = new Color(startColor.r,startColor.g,startColor.b,costumStartValue);
			currentAlpha = materialToFade.color.a;
			
		} else {
			startColor = materialToFade.color;	
			currentAlpha = materialToFade.color.a;
		}

		if(autoStart) {
			activated = true;	
		}
		
		// A zero duration would make the step 1/duration infinite, so one second is used instead.
		if(duration == 0f) {
			duration = 1f;	
		}
	}
	
	void Update () {
		if(activated) {
			// The step is 1/duration alpha per second, whatever the distance, so duration is the
			// time for a full 0-to-1 change: with duration 2, going from 1 to 0.5 takes one
			// second. Overshoot is clamped to the target, which also ends the fade.
			if(fadeTarget <= currentAlpha) 
			{
				currentAlpha -= 1/duration*Time.deltaTime;	
				if(currentAlpha <= fadeTarget)	
				{
					currentAlpha = fadeTarget;
					activated = false;
				}
			}

			if(fadeTarget >= currentAlpha) 
			{
				currentAlpha += 1/duration*Time.deltaTime;	
				if(currentAlpha >= fadeTarget)	
				{
					currentAlpha = fadeTarget;
					activated = false;
				}
			}
			
			materialToFade.color = new Color(startColor.r,startColor.g,startColor.b,currentAlpha);
		}	
	}
	
	public void activate(){
		fadeTo(fadeTarget, duration);
	}
	
	public void fadeTo(float target){
		fadeTo(target, duration);
	}
	
	public void fadeTo(float target, float fadeDuration){
		activated = true;
		
		// A zero duration applies the target alpha at once and leaves the fade inactive; it is not
		// stored as the new duration.
		if(fadeDuration == 0f)
		{
			materialToFade.color = new Color(startColor.r,startColor.g,startColor.b,target);	
			currentAlpha = target;
			activated = false;
		} 
		else 
		{
			duration = fadeDuration;
		}
		
		fadeTarget = target;
	}
}
