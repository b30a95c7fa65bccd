/*
 * Benchmarks the device by raising render detail one step at a time from 1 to 5, pausing a quarter
 * second and then counting frames for two seconds at each step, and keeping a level only while the
 * average stays above 29 fps. At maximum detail it also tries spawning island objects (the grass
 * test) and then enabling glowScript (the glow test), marking each supported if the rate holds. A
 * failed step, or both extras passing, writes rDetail, grass, glow, aFps and isPerformanceTestDone
 * to PlayerPrefs, applies lodInfo's Android settings and loads mainMenu. Button interaction is
 * disabled in Start and re-enabled only when saving.
 */
using UnityEngine;
using pririTo;
using System.Collections;

public class PerformanceTest : MonoBehaviour {

    public GameObject globalObject;
    public MonoBehaviour glowScript;
	public GameObject islands;

	private enum status { MEASURE = 0, PAUSE = 1, STOP = 2};
	
	/// <summary>
	/// Holds a frame count during a measurement window, not a rate; evaluate divides it by
	/// measureDuration.
	/// </summary>
	private float fps;
	private float minFps;

	private float timer;
	private float measureDuration;
	private float pauseDuration;
	
	private int cRenderDetail;
	private int renderDetailMax;
	
	private bool grassTest;
	private bool grassSupported;
	
	private bool glowTest;
	private bool glowSupported;
	
	private bool grassTestDone;
	private bool glowTestDone;

	private bool grassTestInit;
	
	//debug display
	private float afpsLabel;
	
	private status updateStatus;
	
	void Start () {
		fps            = 0f;
		minFps         = 29f;	
		timer          = 0f;
		measureDuration = 2f;
		pauseDuration   = 0.25f;
		
		cRenderDetail  = 1;		// Lowest for the Test 
		renderDetailMax = 5;	// Highest for the  Test
		
		updateStatus   = status.PAUSE;
		
		
		cGlobals.disableAllButtonInteraction();
		StartCoroutine(SetInputPause());

        
	}

	IEnumerator SetInputPause() {
        yield return new WaitForSeconds(0.5f);
        globalObject.SendMessage("inputPauseOn");
    }

    void Update()
    {
        switch (updateStatus)
        {

            case status.MEASURE:
                fps++;

                // On the first MEASURE frame after the grass spawn, a frame is counted but no time
                // is added, and the flag is then cleared.
                if (!grassTestInit)
                {

                    timer += Time.deltaTime;
                }

                if (grassTestInit)
                {
                     grassTestInit = false;
                }
            
                if (timer > measureDuration)
                {
                    timer = 0f;
                    evaluate();
                }
                break;
            case status.PAUSE:
                timer += Time.deltaTime;
            
                if (timer > pauseDuration)
                {
                    timer = 0f;
                    updateStatus = status.MEASURE;
                }
                break;
        }
    }

    private void evaluate()
    {
     // E.g. 70 frames over 2 s gives 35 fps, which passes the 29 threshold.
     float a = fps / measureDuration;

     VariablesConsole.instance.AddVariable("afps", a);

        afpsLabel = a;
        fps = 0f;

        if (a > minFps)
        {
            VariablesConsole.instance.AddVariable("afps > minFps", "1");
            if (grassTest)
            {
                VariablesConsole.instance.AddVariable("grassTest", "1");
                grassSupported = true;
                grassTestDone = true;
            }

            if (glowTest)
            {
                VariablesConsole.instance.AddVariable("glowTest", "1");
                glowSupported = true;
                glowTestDone = true;
            }

            Debug.Log("afps: " + a);

            setNextRenderDetail();
        }
        else
        {
            // A failed plain detail step falls back one level; a failed grass or glow test keeps
            // the level and only marks that feature unsupported.
            if (!glowTest && !grassTest)
            {
                cRenderDetail--;
            }


            if (grassTest)
            {
                grassSupported = false;
            }

            if (glowTest)
            {
                glowSupported = false;
            }

            saveTestData(a.ToString());
        }
    }

    private void saveTestData(string aFps)
    {
        cGlobals.enableAllButtonInteraction();

        // Keeps the fallback from level 1 from storing 0.
        if (cRenderDetail < 1) cRenderDetail = 1;


        PlayerPrefs.SetInt("rDetail", cRenderDetail);
        VariablesConsole.instance.AddVariable("cRenderDetail", cRenderDetail);
        VariablesConsole.instance.AddVariable("grassSupported", grassSupported);
        VariablesConsole.instance.AddVariable("glowSupported", glowSupported);

        if (grassSupported)
        {
            PlayerPrefs.SetInt("grass", 1);
        }
        else
        {
            PlayerPrefs.SetInt("grass", 0);
        }

        if (glowSupported)
        {
            PlayerPrefs.SetInt("glow", 1);
        }
        else
        {
            PlayerPrefs.SetInt("glow", 0);
        }
        
        PlayerPrefs.SetString("aFps", aFps);

        PlayerPrefs.SetInt("isPerformanceTestDone", 1);
        PlayerPrefs.Save();

        lodInfo.setAndroidSettings();

        Application.LoadLevel("mainMenu");
    }
	
	private void setNextRenderDetail() {
		if(cRenderDetail < renderDetailMax) {
			cRenderDetail++;
			
			lodInfo.setRenderDetail(cRenderDetail);
			globalObject.SendMessage("updateLodDeviceManager");
			globalObject.SendMessage("setRenderDetailValues");
			
			Debug.Log("cRenderDetail: " +cRenderDetail);
			
			updateStatus = status.PAUSE;
			
		}
		
		// Also reached on the same call that raises detail to 5, so the grass objects spawn before
		// level 5 is measured on its own.
		if(cRenderDetail == renderDetailMax) {
			
			if(!grassTestDone) {
				islands.BroadcastMessage("spawnObjects");
				
				grassTestInit = true;
				grassTest = true;	
			}
			else if(!glowTestDone) {
                glowScript.enabled = true;
                grassTest = false;
				glowTest = true;   
			}
			
			// Both extras passed, so the results are saved using the last measured average.
			if(grassTestDone && glowTestDone) {
				saveTestData(afpsLabel.ToString());
			}
			else {
				updateStatus = status.PAUSE;
			}
		}
	}

}
