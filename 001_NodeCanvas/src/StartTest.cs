/*
 * Logs each lifecycle callback to the console: OnEnable, Awake with the loaded level name, Start,
 * and every Update frame.
 */
using UnityEngine;

public class StartTest : MonoBehaviour {

    private void OnEnable()
    {
        Debug.Log("StartTest: OnEnable!!!!!");
    }

    private void Awake()
    {
        Debug.Log("StartTest Level Name: " +LevelIndexManager.loadedLevelName);

        Debug.Log("StartTest Awake!!!!!");
    }

    void Start()
    {
        Debug.Log("StartTest Start!!!!!");
	}
	
	// Update is called once per frame
	void Update () {
        Debug.Log("StartTest Update!!!!!");
	}
}
