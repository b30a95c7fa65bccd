/*
 * Holds device-wide quality settings in static fields: a render detail level, glow and grass
 * switches, plus the screen ratio and memory flags. initSettings fills them once per run, called
 * from Awake of any instance or from init, and chooses the values by platform.
 */
using UnityEngine;
using pririTo;

public class lodInfo : MonoBehaviour
{
	private static int renderDetail = 3;
	
	private static bool glow = false;
	private static bool grass = false;
	private static bool iPad = false;
	private static bool fillRateBound = false;
	private static bool ramBound = false;
	private static float screenRatio = 0.0f;
	
	private static bool initiated = false;
	
	public static void setRenderDetail(int val)
	{
		renderDetail = val;
	}
	
	public static void setGlow(bool val)	
	{
		glow = val;
	}
	
	public static void setGrass(bool val)	
	{
		grass = val;
	}
	
	public static int getRenderDetail()
	{
		return renderDetail;
	}	
	
	/// <summary>
	/// Clamps the detail level to the last index of an array of that length: detail 5 with length 3
	/// gives 2.
	/// </summary>
	public static int getRenderDetail(int length)
	{
		int result = renderDetail;
		if(result >= length)
		{
			result = length - 1;	
		}
		return result;
	}
	
	public static bool isiPad()
	{
		return iPad;
	}
	
	public static bool isGlow()
	{	
		return glow;
	}
	
	public static bool isGrass()
	{
		return grass;
	}
	
	public static bool isFillRateBound()
	{
		return fillRateBound;
	}
	
	public static bool isRamBound()
	{
		return ramBound;
	}
	
	public static float getScreenRatio()
	{
		return screenRatio;
	}
	
	void Awake()
	{
		if(!initiated)initSettings();	
	}
	
	public static void init()
	{
		if(!initiated)initSettings();	
	}
	
	static void initSettings()
	{
		DebugManager.Log("lodInfo" , "initSettings") ;
		
		float tw = Screen.width;
		float th = Screen.height;
		// For 1024 by 768 this is about 1.33; both operands are floats, so the fraction is kept.
		screenRatio = tw / th;
		
		// Editor
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			grass = false;
			glow = true;	
			
			renderDetail = 5;
			ramBound = false;
		}
		
		// Nothing is set for iPhone, so its defaults stay: detail 3, no glow, no grass.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{	
			setiPhoneSettings();
		}
		
		if(Application.platform == RuntimePlatform.Android)
		{
			setAndroidSettings();
		}
		
		initiated = true;
	}
	
	static void setiPhoneSettings()
	{
	}
	
	public static void setAndroidSettings()
	{
		Debug.Log("----- SystemInfo.systemMemorySize: " + SystemInfo.systemMemorySize);
		// This method is public, so a later call resets these values and reapplies any saved test
		// results.
		renderDetail = 2;
		glow = false;	
		grass = false;
		ramBound = false;
		
		// systemMemorySize is in megabytes.
		if(SystemInfo.systemMemorySize < 400)
		{
			ramBound = true;	
		}
		
		// Saved results from a performance test override the defaults above.
		if(PlayerPrefs.HasKey("isPerformanceTestDone"))
		{
			renderDetail = PlayerPrefs.GetInt("rDetail");
			if( PlayerPrefs.GetInt("glow") == 1 ){
				
				glow = true;
            }
			
			if( PlayerPrefs.GetInt("grass") == 1 ){
				
				grass = true;
            }
		}
	}
}
