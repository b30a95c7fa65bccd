using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using pririTo;

public class ObjectLock : MonoBehaviour
{
    public string objectId;                 // id to show that locked values has effect at the right objects
    public string lockFunction = "Deactivate";
    public string unlockFunction = "Activate";

    public bool oneTimeUse;
    //one Time Use parameters

    public bool timedUse;
    //Timed parameter
    public float lockForSeconds;
    

    public bool lockBySavedValue = false;
    //Saved Value parameter
    public string savedValueId;
    public int lockIfSavedValueIsEqual;
    public GameObject lockTarget;

    public int lockAfterTimesUsed = 1;


    private string fileNameEntry;
    /// <summary>
    /// This registry is static and keyed by objectId, so the last ObjectLock started with a given
    /// id wins, and the entry outlives the scene.
    /// </summary>
    private static Dictionary<string, ObjectLock> objects = new Dictionary<string, ObjectLock>();
    private int useCount;

    void Start()
    {
        DiagnosticManager.StartBegin(this);
        // The key is built before the empty check, so it is always assigned; an empty id still
        // returns before registration.
        fileNameEntry = objectId + "ObjectLock";
        
        if (!objectId.notNullOrEmpty())
        {
            Debug.LogError("objectId can not be empty!");
            return;
        }

        if (lockTarget == null)
        {
            lockTarget = this.gameObject;
        }

        addObject();
        checkObjectLock();
        DiagnosticManager.StartEnd(this);
    }

    /// <summary>
    /// returns the object by id
    /// </summary>
    public static ObjectLock getObject(string objId)
    {
        if (objects.ContainsKey(objId))
        {
            return objects[objId];
        }
        return null;
    }

    /// <summary>
    /// locks the object with the id
    /// </summary>
    /// 
    public static void lockObject(string objId)
    {
        if (objects.ContainsKey(objId))
        {
            //updates the static value of this object
            objects[objId].setObjectLock();
        }
    }

    /// <summary>
    /// adds the object to the static list
    /// </summary>
    private void addObject()
    {
        if (!objects.ContainsKey(objectId))
        {
            objects.Add(objectId, this);
        }
        else
        {
            objects[objectId] = this;
        }
    }

    /// <summary>
    /// returns wether the object is locked
    /// </summary>
    private bool isLocked()
    {
        Hashtable ht = gCodec.load("sval");
        // The object counts as locked only when the saved entry equals exactly 1; a reset stores
        // 0.
        if (ht != null && ht.ContainsKey(fileNameEntry + "ed") && (int)ht[fileNameEntry + "ed"] == 1)
        {
            return true;
        }       
        return false;
    }

    /// <summary>
    /// calls the lockfunction in this object
    /// </summary>
    private void lockObject(){
        Debug.Log("lockObject 2");
        lockTarget.SendMessage(lockFunction, SendMessageOptions.DontRequireReceiver);
        Debug.Log("lockObject 3");
    }

    /// <summary>
    /// calls the unlockfunction in this object
    /// </summary>
    private void unlockObject(){
        lockTarget.SendMessage(unlockFunction, SendMessageOptions.DontRequireReceiver);
    }

    public void checkObjectLock()
    {
        Debug.Log("checkObjectLock");
        // Exactly one mode applies, checked in the order oneTimeUse, timedUse, then
        // lockBySavedValue.
        if (oneTimeUse)
        {
            if (isLocked())
                //If locked lock it!
                this.lockObject();
            else
                unlockObject();		
            //unlock it!	
        }
        else if (timedUse)
        {
            Debug.Log("checkObjectLock: " + this.gameObject.name);
            if (isLocked())
            {
                Debug.Log("checkObjectLock-locked: " + this.gameObject.name);
                TimerManager.createTimer(fileNameEntry, 0, lockForSeconds, true).addOnUpdate = true;

                //If value is locked exceute this check:
                if (TimerManager.hasTimerFinished(fileNameEntry))
                    //If the timer has finished because the lock duration is over  reset the turp and unlock the object
                    resetTimedLock();
                else
                    //If the timer has not finished lock the object
                    lockObject();
            }
            else
            {
                //If value is not locked exceute this check
                unlockObject();
            }
        }

        //SavedValue Parameter
        else if (lockBySavedValue)
        {
            Debug.Log("lockBySavedValue");
            // The object is never unlocked in this mode, so a non-matching value leaves its
            // current state as it is.
            if (Singleton<ValueManagerIO>.instance.GetValue(savedValueId) == lockIfSavedValueIsEqual)
            {
                Debug.Log("lockObject");
                this.lockObject();
            }
        }
        else
        {
            Debug.LogError("Parameter oneTimeUse, timedUse or lockBySavedValue must be true!");
        }
    }

    public void showUserHint()
    {
        if (timedUse && isLocked())
        {
            NotificationManager.showNotification("lockIcon", "timedUse", 3.5f);
        }
    }

    /// <summary>
    /// is called if the amount of lock duration is used. the timer expired.
    /// </summary>
    private void resetTimedLock()
    {
        if (timedUse)
        {
            // Only this entry is merged into "sval".
            gCodec.createNewTable();
            gCodec.addValue(fileNameEntry + "ed", 0);
            gCodec.save("sval");

            TimerManager.resetTimer(fileNameEntry);
            TimerManager.addTimeOnUpdate(fileNameEntry, false);

            unlockObject();
        }
    }
    
    /// <summary>
    /// locks the object
    /// </summary>
    public void setObjectLock()
    {
        //OneTimeUse Parameter
        if (oneTimeUse)
        {
            gCodec.createNewTable();
            gCodec.addValue(fileNameEntry + "ed", 1);
            gCodec.save("sval");
            this.lockObject();       
        }
        // This is not an else, so an object with both flags set is saved, and locked, twice.
        if (timedUse)
        {
            Debug.Log(1);
            gCodec.createNewTable();
            gCodec.addValue(fileNameEntry + "ed", 1);
            gCodec.save("sval");

            // The flag is saved as fileNameEntry + "ed", because the timer saves its seconds
            // under fileNameEntry.
            TimerManager.createTimer(fileNameEntry, 0, lockForSeconds, true).addOnUpdate = true;
            this.lockObject();
        }
    }
}
