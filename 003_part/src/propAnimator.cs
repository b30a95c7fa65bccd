/*
 * Fades a renderer's named material color by setting its alpha from a curve over
 * animMaterialColorDuration seconds.
 */
using UnityEngine;

[System.Serializable]
public class propAnimator :  MonoBehaviour
{	
    public  Renderer  ren  ;	
	public  bool  animMaterialColor  ;
	public  string  animMaterialColorName  ;
	public  AnimationCurve  animMaterialColorCurve  ;   
	public  float  animMaterialColorDuration  ;	
	private float animMaterialColorTimer;
    
    public void  Update (){        
		if ( ren && animMaterialColor && ren.material ){        
			Color animMatColor = ren.material.GetColor(animMaterialColorName);
			animMatColor.a = animMaterialColorCurve.Evaluate(animMaterialColorTimer);
			ren.material.SetColor(animMaterialColorName,animMatColor);
			// The timer runs from 0 to 1 as a fraction of the duration, then stays clamped at 1.
			// With a duration of 2, it reaches 1 after 2 seconds and holds the curve's value at 1.
			animMaterialColorTimer += Time.deltaTime / animMaterialColorDuration;
			animMaterialColorTimer = Mathf.Clamp01(animMaterialColorTimer);
		}
    }
}
