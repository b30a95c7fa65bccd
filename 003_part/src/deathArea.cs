/*
 * Counts down while the player stays in an area and, when the time runs out, sends a named message
 * to a target, the player controller's object by default. playerEntered and playerLeft start and
 * stop the required Timer, and Update checks it each frame. An optional HUD texture is shown while
 * inside and fades in as the time passes.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Timer))]
public class deathArea : MonoBehaviour
{
    globals global;
    public GameObject targetObject;
    public float timeUntilDeath;
    public string triggeredAction;
    public GUITexture hudElement;
    Timer timer;
    bool areaActive;

    public virtual void Start()
    {
    	GameObject gl_object = GameObject.FindWithTag("globals");
    	global = (globals)gl_object.GetComponent("globals");
    	
        if(targetObject == null) targetObject = global.playerCtrl.gameObject;

        timer = (Timer)GetComponent(typeof(Timer));

        if(hudElement != null)
        {
            hudElement.gameObject.active = false;
            Color hudColor = hudElement.color;
            hudColor.a = 0.0f;
            hudElement.color = hudColor;
            
            // GUITexture positions are in 0..1 screen space, so 0.5, 0.5 centres it.
            float newDC = 0.5f;
	    Vector3 vectorDC = hudElement.gameObject.transform.position;
	    vectorDC.x = newDC;
	    hudElement.gameObject.transform.position = vectorDC;
	    
	    newDC = 0.5f;
	    vectorDC = hudElement.gameObject.transform.position;
	    vectorDC.y = newDC;
	    hudElement.gameObject.transform.position = vectorDC;
        }

        areaActive = false;
    }

    public virtual void Update()
    {
        if(areaActive == true)
        {
            if (timer.getTime() > timeUntilDeath)
            {
                timer.stopTimer();
                areaActive = false;
                // triggeredAction is the method name SendMessage calls on targetObject.
                targetObject.SendMessage(triggeredAction);                
            }

            // Transparency Animation
            if (hudElement != null)
            {
                // Alpha grows with elapsed time and caps at 0.25: with timeUntilDeath 4 it is
                // 0.125 at one second and 0.25 from two seconds on.
                float newAlpha = Mathf.Clamp(timer.getTime() / timeUntilDeath / 2, 0f, 0.25f);
                Color hudColor = hudElement.color;
                hudColor.a = newAlpha;
                hudElement.color = hudColor;
            }
        }
    }

    public virtual void playerEntered()
    {
        timer.startTimer();
        areaActive = true;

        if (hudElement != null) hudElement.gameObject.active = true;


    }

    public virtual void playerLeft()
    {
        timer.stopTimer();
        areaActive = false;

        if (hudElement != null) hudElement.gameObject.active = false;
    }
}
