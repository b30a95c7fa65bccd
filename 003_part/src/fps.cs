/*
 * Counts frames over windows of updateInterval seconds of real time and shows the latest rate in
 * fpsText with two decimals.
 */
using UnityEngine;
[System.Serializable]
public class fps : MonoBehaviour
{
    private Vector3[] delayOperation;
	public GUIText fpsText;
	public float updateInterval = 0.5f;
	private double lastInterval;
	private int frames;
	private float currentFps;

	public virtual void Start()
{
		lastInterval = Time.realtimeSinceStartup;
		delayOperation = new Vector3[2500000];
		frames = 0;
	}

	public virtual void OnGUI() { fpsText.text = currentFps.ToString("f2");}

	public virtual void Update()
{
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		if (timeNow > lastInterval + updateInterval)
	{
			// For example, 30 frames over 0.5 s gives 60.00; realtimeSinceStartup is not affected
			// by timeScale.
			currentFps  = (float)(frames / (timeNow - lastInterval));
			frames = 0;
			lastInterval = timeNow;
		}	
	}
}
