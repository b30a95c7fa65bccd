/*
 * Maps part ids to rotation, offset and scale overrides that are set in the Inspector. Init copies
 * the array into a dictionary once, and callers check for an entry before fetching it.
 */
using UnityEngine;
using System.Collections.Generic;
using pririTo;

public class LoadDummyManager : Singleton<LoadDummyManager>
{
    [System.Serializable]
    public class transformationException
    {
        public int partId = 0;
        public dir rotation = dir.VERT;
        public Vector3 offset = Vector3.zero;
        public float scaleMult = 1.0f;
    }

    public enum dir
    {
        VERT,
        HOR
    };

    public transformationException[] exceptions;

    private Dictionary<long, transformationException> exceptionsDict = new Dictionary<long, transformationException>();

    #region Init
    void Awake()
    {
        Init();
    }

    public override void Init()
    {
        if (initialized)
            return;
        initialized = true;

        foreach (transformationException ex in exceptions)
        {
            // The int partId is widened to the long key. A duplicate partId makes Dictionary.Add
            // throw.
            exceptionsDict.Add(ex.partId, ex);
        }
        pririTo.DebugManager.Log(this, "lenght: " + exceptionsDict.Count);
    }
    #endregion

    public bool isExeptionAvailableForPartId(long partId)
    {
        return exceptionsDict.ContainsKey(partId);
    }

    public transformationException getExceptionForPartId(long partId)
    {
        // Throws KeyNotFoundException for an id without an entry, so check
        // isExeptionAvailableForPartId first.
        return exceptionsDict[partId];
    }

}
