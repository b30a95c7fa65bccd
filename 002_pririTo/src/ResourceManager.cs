/*
 * Keeps named integer resources that are set up in the Inspector. Init indexes them by id and
 * loads saved values from the gCodec table "sval". Every change goes through
 * Resource.resourceValue, which clamps at zero and raises resourceChangedEvent with the id.
 * Changes are not persisted until saveResources writes all current values back, so callers save
 * after each change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using pririTo;



public class ResourceManager : Singleton<ResourceManager>
{

    [System.Serializable]
    public class Resource
    {
        public string resourceId;
        public string resourceName;
        public string resourceTextParser;

        public bool consumeAble;
        SaveInt _resourceValue = new SaveInt();      // store res on pers. filesys.
        public static int cValue;   // currency value - set to a random value

        /// <summary>
        /// Shared by all resources, so switching it off silences events for every resource at once.
        /// </summary>
        public static bool fireResourceChangedEvent = true;
        public int resourceValue
        {
            get
            {
                return _resourceValue.eValue;
            }
            set
            {
                // Negative results are clamped, so 3 minus 5 stores 0. The event fires even when
                // the value does not change.
                if (value < 0)
                    value = 0;
                _resourceValue.eValue = value;
                if (fireResourceChangedEvent && resourceChangedEvent!=null)
                    resourceChangedEvent(resourceId);
            }
        }

    }

    [System.Serializable]
    public struct ResourceCost
    {
        public string resourceId;
        public int cost;
    }

    [System.Serializable]
    public struct ResourceCostBundle
    {
        public ResourceCost[] resourceCosts;
    }

    public GameObject resourceGUI;

    public static Action<string> resourceChangedEvent = null;

    public Resource[] enterResources;
    Dictionary<string, Resource> resources = new Dictionary<string, Resource>();



    #region Init

    void Awake()
    {
        Init();
    }

    public override void Init()
    {
        DiagnosticManager.AwakeBegin(this);
        if (initialized)
            return;
        initialized = true;

        // Random.Range with int arguments excludes the upper bound, so cValue lies between 1 and
        // 9998.
        Resource.cValue = UnityEngine.Random.Range(1, 9999);

        DontDestroyOnLoad(this);

        foreach (Resource tRes in enterResources)
        {
            // A duplicate resourceId makes Dictionary.Add throw.
            resources.Add(tRes.resourceId, tRes);
        }

        loadResources();
        DiagnosticManager.AwakeEnd(this);
    }

    #endregion 

    public Resource getResource(string id)
    {
        if (resources.ContainsKey(id))
        {
            return resources[id];
        }
        Debug.LogError("Resource '" + id + "' not found!");
        return null;
    }


    public int getResourceValue(string id)
    {
        if (resources.ContainsKey(id))
        {
            return resources[id].resourceValue;
        }
        Debug.LogError("Resource '" + id + "' not found!");
        // A missing id returns 0, the same as a stored zero, so only the error log shows the
        // difference.
        return 0;
    }

    public void subResourceValue(string id, int value)
    {
        if (resources.ContainsKey(id))
        {
            resources[id].resourceValue -= value;
        }
        else
        { Debug.LogError("Resource '" + id + "' not found!"); }
    }

    public void addResourceValue(string id, int value)
    {
        if (resources.ContainsKey(id))
        {
            resources[id].resourceValue += value;
        }
        else
        { Debug.LogError("Resource '" + id + "' not found!"); }
    }

    public void setResourceValue(string id, int value)
    {
        if (resources.ContainsKey(id))
        {
            resources[id].resourceValue = value;
        }
        else
        { Debug.LogError("Resource '" + id + "' not found!"); }
    }



    public void loadResources()
    {
        Hashtable table = gCodec.load("sval");
        // Without a saved table, every value stays as configured. Ids missing from the table also
        // keep their current value.
        if (table != null)
        {
            // Events are off while loading, so restoring saved values does not notify listeners.
            // The unboxing cast needs each stored value to be an int.
            Resource.fireResourceChangedEvent = false;
            foreach (Resource tRes in resources.Values)
            {
                if (table.ContainsKey(tRes.resourceId))
                {
                    tRes.resourceValue = (int)table[tRes.resourceId];
                }
            }
            Resource.fireResourceChangedEvent = true;
        }
    }

    public void clearResources()
    {
        foreach(Resource tRes in resources.Values)
        {
            // Each reset raises the change event but is not saved.
            tRes.resourceValue = 0;
        }
    }

    public void saveResources()
    {
        // A fresh table per save means it holds exactly the current resources.
        gCodec.createNewTable();
        foreach (Resource tRes in resources.Values)
        {
            gCodec.addValue(tRes.resourceId, tRes.resourceValue);
        }
        gCodec.save("sval");
    }

    void showGUI()
    {
        resourceGUI.SetActive(true);
    }

    void hideGUI()
    {
        resourceGUI.SetActive(false);
    }

}
