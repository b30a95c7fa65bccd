/*
 * Waits delaySeconds after the component wakes, then loads a scene chosen by platform. On Android,
 * and in the macOS editor when simulation is on, it loads performanceTestLevel if the test is
 * enabled, named and not yet marked done in PlayerPrefs; otherwise it loads loadLevel. Other
 * platforms load nothing.
 */
using UnityEngine;
using System.Collections;

public class FirstInit : MonoBehaviour {
	public float delaySeconds;
	public string loadLevel;

	public bool doAndroidPerformanceTest;
	public string performanceTestLevel;

	public bool simulateTestInEditor;

	void Awake () {
		StartCoroutine(delay());
	}
	
	IEnumerator delay() {
		yield return new WaitForSeconds(delaySeconds);
		firstInit();
	}

	void firstInit() {
		switch(Application.platform) {
		case RuntimePlatform.OSXEditor:
			if (simulateTestInEditor && doAndroidPerformanceTest && performanceTestLevel.notNullOrEmpty() && !isPerformanceTestDone())
			{
				Application.LoadLevel(performanceTestLevel);
			}
			else
			{
				Application.LoadLevel(loadLevel);
			}
			break;
		case RuntimePlatform.IPhonePlayer:
			Application.LoadLevel(loadLevel);
			break;		
		case RuntimePlatform.Android:
			if (doAndroidPerformanceTest && performanceTestLevel.notNullOrEmpty() && !isPerformanceTestDone())
			{
				Application.LoadLevel(performanceTestLevel);
			}
			else
			{
				Application.LoadLevel(loadLevel);
			}
			break;
		}
	}

	bool isPerformanceTestDone()
	{
		// Only the key's presence counts; its stored value is ignored.
		return PlayerPrefs.HasKey("isPerformanceTestDone");
	}
}
