/*
 * When the shared globals flag visBetaData is set, fetches records from a remote form endpoint and
 * spawns a deathVisObject at each position they contain. Start finds the globals object and starts
 * the deathVis coroutine. deathVis posts the request type and the current level index, waits for
 * the reply, and passes the text to getData. getData turns the text into a flat Array of
 * Hashtables, and visData instantiates one object per entry that has a "pos" key.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using Array = UnityScript.Lang.Array;



[System.Serializable]
public class betaTest : MonoBehaviour
{
    private globals global;

    public GameObject deathVisObject;


    public new void Start()
    {
        // Needs an object tagged "globals" in the scene; without one, globalObject is null and the
        // next line fails.
        GameObject globalObject = GameObject.FindWithTag("globals");
        global = (globals)globalObject.GetComponent("globals");


        if (global.visBetaData == true)
            StartCoroutine(deathVis("finalDeath"));
    }

    public System.Collections.IEnumerator deathVis(string loadType)
    {
        string dataUrl = "http://beta.example/index.aspx";

        WWWForm form = new WWWForm();

        form.AddField("v0", "load");
        form.AddField("v1", loadType);
        form.AddField("v3", Application.loadedLevel);


        WWW download = new WWW(dataUrl, form);


        // Suspends the coroutine until the request finishes; if it reports an error, the coroutine
        // ends and nothing is spawned.
        yield return download;
        if (!String.IsNullOrEmpty(download.error))
        {
            yield break;
        }

        Array entries = getData(download.text);
        print("entries " + entries.length);


        visData(entries);
    }


    /// <summary>
    /// The reply is split on '|' into records, each record on ';' into elements, and each element
    /// on '=' into parts. Every element becomes its own Hashtable, so "pos=a:1,b:2,c:3" yields one
    /// entry mapping "pos" to "a:1,b:2,c:3". An empty element gives a single part, the loop runs
    /// zero times, and an empty Hashtable is pushed, which visData skips.
    /// </summary>
    private Array getData(string str)
    {
        Array content = (Array)str.Split('|');
        Array entries = new Array();

        foreach (string s in content)
        {
            Array elements = (Array)s.Split(';');
            foreach (string s1 in elements)
            {
                Array vars = (Array)s1.Split('=');
                Hashtable entry = new Hashtable();

                for (int i = 0; i < vars.length / 2; i++)
                {
                    entry.Add(vars[i], vars[i + 1]);
                }
                entries.Push(entry);
            }
        }
        return entries;
    }


    /// <summary>
    /// Entries without a "pos" key are ignored. The value is split on ',' into three "label:number"
    /// parts. The labels are only printed and the numbers are assigned by position: first to y,
    /// second to z, third to x. For example, "a:1,b:2,c:3" spawns at (3, 1, 2) with no rotation.
    /// </summary>
    private void visData(Array entries)
    {
        for (int i = 0; i < entries.length; i++)
        {
            Hashtable entry = (Hashtable)entries[i];

            if (entry.Contains("pos"))
            {
                Vector3 loadPos;
                loadPos = new Vector3();

                string posVector = (string)entry["pos"];
                Array pos = (Array)posVector.Split(',');
                Array posElem = null;

                string str = (string)pos[0];
                posElem = (Array)str.Split(':');

                print(posElem[0]);

                float fVal = UnityBuiltins.parseFloat(posElem[1].ToString());
                loadPos.y = fVal;

                str = (string)pos[1];
                posElem = (Array)str.Split(':');
                print(posElem[0]);

                fVal = UnityBuiltins.parseFloat(posElem[1].ToString());
                loadPos.z = UnityBuiltins.parseFloat(fVal);

                str = (string)pos[2];
                posElem = (Array)str.Split(':');
                print(posElem[0]);

                fVal = UnityBuiltins.parseFloat(posElem[1].ToString());
                loadPos.x = UnityBuiltins.parseFloat(fVal);


                Instantiate(deathVisObject, loadPos, Quaternion.identity);
            }
        }
    }
}
