/*
 * Parses the inspector string on Awake and logs its parts and file-time stamp; DateTime.Parse
 * throws FormatException if the text cannot be parsed.
 */
using UnityEngine;
using System;

public class TimeTest : MonoBehaviour {

    public string str;
    void Awake()
    {
        DateTime t = DateTime.Parse(str);

        Debug.Log("year: " + t.Year);
        Debug.Log("month: " + t.Month);
        Debug.Log("day: " + t.Day);
        Debug.Log("hour: " + t.Hour);
        Debug.Log("minute: " + t.Minute);
        Debug.Log("second: " + t.Second);
        Debug.Log("stamp: " + t.ToFileTimeUtc());
    }
}
