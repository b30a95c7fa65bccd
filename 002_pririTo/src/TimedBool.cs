/*
 * A bool that holds a set value for lockDuration seconds of game time and then reads as its
 * default again. For example, with default true and duration 10, setting false at 5 s reads false
 * until 15 s.
 */
using UnityEngine;


public class TimedBool
{
    public float lockDuration { get; set; }
    private float lastTime;
    private bool defaultValue;
    private bool boolValue;

    public TimedBool(float lockDuration)
    {
        defaultValue = false;
        this.lockDuration = lockDuration;
    }
    
    public TimedBool(bool defaultValue, float lockDuration)
    {
        this.defaultValue = defaultValue;
        this.lockDuration = lockDuration;
    }

    public bool Value
    {
        get
        {
            if (Time.time >= (lastTime + lockDuration))
                boolValue = defaultValue;

            return boolValue;
        }

        set
        {
            boolValue = value;
            lastTime = Time.time;
        }
    }
}
