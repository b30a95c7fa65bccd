/*
 * Blends a material or UI widget color along the color list by a value from 0 to 1. init computes
 * an evenly spaced boundary for each color and picks what to color, and fadeByValue finds the
 * segment the value falls in and lerps between that segment's two colors.
 */
using UnityEngine;
using pririTo;

public class ColorManager : MonoBehaviour {
	
	public bool initOnStart;
	public GameObject objectToFade;
	
	public Color[] color;
	/// <summary>
	/// sharedMaterial changes every object using that material, while material gives this renderer
	/// its own copy.
	/// </summary>
	public bool useSharedMaterial;
	
	private float[] valueList;
	
	void Start()
	{
		DiagnosticManager.StartBegin(this);
		if(initOnStart)init();
		DiagnosticManager.StartEnd(this) ;
	}
	
	private Material materialToFade;
	private UIWidget widgetToFade;
	
	public void init()
	{
		valueList = new float[color.Length];
		
		if(color.Length < 2)
		{
			Debug.LogError("ColorController needs two colors minimum!!");	
		}
		
		valueList[0] = 1.0f / (color.Length - 1);
		
		for(int i = 0; i < color.Length - 1; i ++)
		{
			// valueList[i] is (i + 1) / (n - 1); with three colors it holds 0.5, 1.0 and 1.5.
			valueList[i + 1] = valueList[i] + valueList[0];	
		}
		
		if (objectToFade == null)
		{
			objectToFade = gameObject;	
		}
		
		if(objectToFade.renderer)
		{
			if(useSharedMaterial)
			{
				materialToFade = objectToFade.renderer.sharedMaterial;
			}
			else
			{
				materialToFade = objectToFade.renderer.material;	
			}
		}
		else
		{
			// Without a renderer the widget is used; if there is no widget either, lerpColor
			// changes nothing.
			widgetToFade = objectToFade.GetComponent<UIWidget>();	
		}
	}
	
	public void fadeByValue(float inputValue)
	{
		int lower = 0;
			
		inputValue = Mathf.Clamp(inputValue, 0.0f, 1.0f);
		
		if(color.Length >= 2)
		{
			if(color.Length == 2)
			{
				lerpColor(color[0], color[1], inputValue);
			}
			else
			{
				// determine lower value
				for(int i = 0; i < color.Length; i++)
				{
					
					// Counts the boundaries below the value: with three colors, 0.75 passes 0.5
					// but not 1.0, so lower is 1.
					if(inputValue > valueList[i])
					{
						lower++;
					}
					else break;
				}
				
				lower = Mathf.Clamp(lower, 0, color.Length);
				
				// colorFade
				float fadeValue;
				if(lower == 0)
				{
					fadeValue = inputValue / valueList[lower];
				}
				else 
				{
					// Continuing the example, 0.75 / 0.5 - 1 gives 0.5, halfway from color[1] to
					// color[2].
					fadeValue = inputValue / (valueList[lower] - valueList[lower - 1]) - lower;
				}
				
				lerpColor(color[lower], color[lower + 1], fadeValue);
			}
		}
		
	}
	
	private void lerpColor(Color colorA, Color colorB, float fadeValue)
	{
		if(materialToFade != null)
		{
			materialToFade.color = Color.Lerp(colorA, colorB, fadeValue);
		}
		else if(widgetToFade != null)
		{
			widgetToFade.color = Color.Lerp(colorA, colorB, fadeValue);
		}
	}
}
