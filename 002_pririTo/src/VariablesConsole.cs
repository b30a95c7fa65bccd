/*
 * Collects named debug values and draws them as red labels in each OnGUI while
 * Preferences.showVariablesConsole is on. Each name owns one AvarageFloat built with 32 slots. Int
 * and float values go to its FloatValue, and bool and string values go to its StringValue. A label
 * adds an avg part whenever StringAvarageValue is not null.
 */
using UnityEngine;
using System.Collections.Generic;

using pririTo;

public sealed class VariablesConsole : Singleton<VariablesConsole>
{
    private Dictionary<string, AvarageVariable> variables;
    private GUILayoutOption[] textStyle;
    private float topSpace;
    private int avarageArraySize;

    void Awake()
    {
        Init();
    }

    /// <summary>
    /// Runs once. topSpace uses integer division of Screen.width at that moment, so 1080 and 1083
    /// pixels both give 135, and it is never recomputed.
    /// </summary>
    public override void Init()
    {
        if (initialized)
            return;

        initialized = true;
        variables = new Dictionary<string, AvarageVariable>();
        textStyle = new GUILayoutOption[1];
        textStyle[0] = GUILayout.Height(35);
        topSpace = Screen.width / 8;
        avarageArraySize = 32;
    }

    public void AddVariable(string key, int value)
    {
        // An existing entry is reused, so the same object keeps receiving values; only a new name
        // gets a fresh AvarageFloat.
        if (variables.ContainsKey(key))
        {
            AvarageVariable tmpColl = variables[key];
            tmpColl.FloatValue = value;
        }
        else
        {
            AvarageVariable tmpColl = new AvarageFloat(avarageArraySize);
            tmpColl.FloatValue = value;
            variables.Add(key, tmpColl);
        }
    }

    public void AddVariable(string key, float value)
    {
        if (variables.ContainsKey(key))
        {
            AvarageVariable tmpColl = variables[key];
            tmpColl.FloatValue = value;
        }
        else
        {
            AvarageVariable tmpColl = new AvarageFloat(avarageArraySize);
            tmpColl.FloatValue = value;
            variables.Add(key, tmpColl);
        }
    }

    public void AddVariable(string key, bool value)
    {
        if (variables.ContainsKey(key))
        {
            AvarageVariable tmpColl = variables[key];
            // Booleans are stored as the text True or False.
            tmpColl.StringValue = value.ToString();
        }
        else
        {
            AvarageVariable tmpColl = new AvarageFloat(avarageArraySize);
            tmpColl.StringValue = value.ToString();
            variables.Add(key, tmpColl);
        }
    }

    public void AddVariable(string key, string value)
    {
        if (variables.ContainsKey(key))
        {
            AvarageVariable tmpColl = variables[key];
            tmpColl.StringValue = value;
        }
        else
        {
            AvarageVariable tmpColl = new AvarageFloat(avarageArraySize);
            tmpColl.StringValue = value;
            variables.Add(key, tmpColl);
        }
    }

    public void RemoveVariable(string key)
    {
        // Removing a name that is not present does nothing.
        if (variables.ContainsKey(key))
        {
            variables.Remove(key);
        }
    }

    public void ClearVariables()
    {
        variables.Clear();
    }

    private void OnGUI()
    {
        // Draws nothing before Init has run or while the preference is off. Labels appear in the
        // dictionary's enumeration order.
        if (!Singleton<Preferences>.instance.showVariablesConsole || !initialized)
            return;

        GUILayout.BeginVertical();
        GUILayout.Space(topSpace);

        GUI.color = Color.red;

        foreach (KeyValuePair<string, AvarageVariable> pair in variables)
        {
            if (pair.Value.StringAvarageValue == null)
                GUILayout.Label(pair.Key + ": " + pair.Value.StringValue, textStyle);
            else
                GUILayout.Label(pair.Key + ": " + pair.Value.StringValue + " - avg: " + pair.Value.StringAvarageValue, textStyle);
        }
        GUILayout.EndVertical();
    }
}
