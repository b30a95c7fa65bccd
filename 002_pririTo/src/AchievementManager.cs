/*
 * Tracks player achievements at runtime. Game code reports progress by achievement id through
 * counter, value and condition methods. Each of these checks the manager switch, the key, the
 * active state, the bound level index and the ignored levels before changing an entry in the
 * shared static cAchievementDefinition.achievements table. When an entry reaches its end value it
 * is completed: a hint is shown, its award is granted, progress is saved, the multiplier is
 * recalculated and the result is posted to GameServiceManager. A fresh set of up to
 * maxActivceAchievements active entries is then chosen, and a list view animates completed entries
 * out and new ones in. Until Init has built the table, every id lookup fails.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using pririTo;

public class AchievementManager : Singleton<AchievementManager>
{
	/// <summary>
	/// Upper bound on how many allowed, uncompleted entries getNextAchievements marks active at
	/// once.
	/// </summary>
	public int maxActivceAchievements = 3;
	/// <summary>
	/// Scene names in which isAchievementAllowed returns false, so setCurrentValue and addCount
	/// ignore any progress reported there.
	/// </summary>
	public string[] ignoreLevels;
		
	private string resPath = "achievements/";
	private string lastListType;
	
	private ListView lView;
	private ListView lViewHint;
	
	/// <summary>
	/// Set whenever progress is reported or an entry completes. synchAchievementsWithGameCenter
	/// posts nothing while it is false, and OnLevelWasLoaded clears it.
	/// </summary>
	private bool achievementHasUpdated = false;
	
	/// <summary>
	/// Receiver of setAchMult from calcMultiplicator. When it is unset, the multiplier is only
	/// stored.
	/// </summary>
	[HideInInspector] public GameObject messageTarget;

	/// <summary>
	/// Entries currently on screen in the list view. It can lag behind activeAchievements until
	/// playAchievementAnimation copies the active set back into it.
	/// </summary>
	private List<cAchievement> showAchievements = new List<cAchievement>();
	private List<cAchievement> activeAchievements = new List<cAchievement>();
	
	/// <summary>
	/// Master switch checked by setConditionValue, setCurrentValue and addCount. setStartValue,
	/// setEndValue and addEndValue ignore it.
	/// </summary>
	private bool achievementManagerActive = true;
	
	// Use this for initialization
	void Start ()
	{
		Init();
	}
	
	public override void Init()
	{
		if(initialized) return;
		DiagnosticManager.StartBegin(this);

        // Keeps the manager alive across scene loads, which OnLevelWasLoaded relies on to reset
        // per-level state.
        DontDestroyOnLoad(this);
        
		initValues();
        // Each language change rebuilds the whole table from the definitions plus the saved
        // values. Progress not yet written by saveData is therefore replaced by the stored
        // counters.
        langManager.languageDidChangeEvent += initValues;

		initialized = true;
		
		DiagnosticManager.StartEnd(this);
	}
	
	void OnApplicationPause(bool pause)
	{
		if(!initialized) return;

		if(pause)
		{
			// Counters are persisted when the app goes to the background; resuming saves nothing.
			cAchievementDefinition.saveData();
		}
	}
	
	public void initValues()
	{
		// Recreates every cAchievement object, so entries held from before point to discarded
		// objects. Both lists are cleared and then refilled from the new objects.
		cAchievementDefinition.createAchievements();
		showAchievements.Clear();
		activeAchievements.Clear();
		
        // Runs before the active set is chosen, so the multiplier already counts the completions
        // restored by loadData.
        calcMultiplicator();
		
		activeAchievements = getNextAchievements(maxActivceAchievements);
		
		foreach(cAchievement cAch in activeAchievements)
		{
			showAchievements.Add(cAch);
		}
		
        cAchievementDefinition.setText();
	}
	
	void OnLevelWasLoaded()
	{
		// For each active entry, the pass-or-fail condition is re-armed to true on every level
		// load. resetOnStart entries also restart their counter at 0.
		foreach(cAchievement ach in cAchievementDefinition.achievements.Values)
		{
			if(ach.active)
			{
				ach.condition = true;
				
				if(ach.resetOnStart)
				{
					ach.curValue = 0;
				}
			}
			
			// Cleared after the reset, because assigning curValue sets modified. Clearing it last
			// keeps the reset from counting as a change for the sync.
			ach.modified = false;
		}
        
        achievementHasUpdated = false;
	}
	
	public void activateAchievementManager()
	{
		achievementManagerActive = true;
	}
	
	public void deactivateAchievementManager()
	{
		achievementManagerActive = false;
	}
	
	/// <summary>
	/// True while at least one entry is not completed. An empty table gives false.
	/// </summary>
	public bool areAchievementsAvailable()
	{
		foreach(cAchievement ach in cAchievementDefinition.achievements.Values)
		{
			if(!ach.completed)
			{
				return true;	
			}
		}
		
		return false;
	}
	
	public bool isAchievementAllowed()
	{
		foreach(string l in instance.ignoreLevels)
        {
            if(LevelIndexManager.loadedLevelName == l)
            {
                return false;   
            }   
        }

		return true;
	}
	
	public List<cAchievement> getActiveAchievements()
    {
        return this.activeAchievements;   
    }
	
	/// <summary>
	/// Completes an entry by id from outside. An unknown id only logs an error, and an entry that
	/// is already completed, or inactive without allowCompletionIfNotActive, is left as is. Unlike
	/// isAchievementCompleted, the newly chosen active entries are not checked for completion
	/// afterwards.
	/// </summary>
	public void completeAchievement(string achId)
	{
		cAchievement ach;
		if(cAchievementDefinition.achievements.ContainsKey(achId))
		{
			ach = cAchievementDefinition.achievements[achId];	
		}
        else
        {
            Debug.LogError("Achievement with id "+achId+" not found!");
            return;
		}

        if(ach.completed || (!cAchievementDefinition.achievements[achId].allowCompletionIfNotActive && !cAchievementDefinition.achievements[achId].active))
        {
            return; 
        }
        
        completeAchievement(ach);
        this.activeAchievements = getNextAchievements(maxActivceAchievements);
	}
	
	/// <summary>
	/// Logs and returns null when the id is unknown.
	/// </summary>
	public cAchievement getAchievement(string achId)
	{
		if(cAchievementDefinition.achievements.ContainsKey(achId))
		{
			return cAchievementDefinition.achievements[achId];	
		}
		else
		{
			Debug.LogError("Achievement with id "+achId+" not found!");
		}
		
		return null;
	}
	
	public void broadcastMessageToElement(string achId, string functionName)
	{
		lView.broadcastMessageToElement(achId, functionName);
	}
	
	/// <summary>
	/// Builds the list view only when none exists; a second call returns the existing view
	/// unchanged. Every shown entry is marked visualized, so getNextAchievementToVisualize never
	/// offers it again.
	/// </summary>
	public GameObject openAchievementList(string listType) 
	{
		if(lView == null) 
		{
			lastListType = listType;
			lView = ListView.createListView(listType);
			foreach(cAchievement cAch in showAchievements)
			{
				cAch.visualized = true;
			}
			
			cAchievement[] achievements = new cAchievement[this.showAchievements.Count];
			this.showAchievements.CopyTo(achievements);
			
			lView.setIdName("identifier");
			
			// Create is skipped for an empty list, leaving the view with no elements.
			if(achievements.Length > 0)
			{
				lView.Create(achievements);
			}
			
			StartCoroutine(playAchievementAnimation());
		}
		
		return lView.gameObject;
	}
	
	public void closeAchievementList()
	{
		// Unity's overloaded null check makes lView compare equal to null once the destroyed
		// object is gone. That lets the next openAchievementList build a new view.
		if(lView != null)
		{
			Destroy(lView.gameObject);
			Resources.UnloadUnusedAssets();
		}
	}
	
	/// <summary>
	/// Swaps completed entries for new active ones. After 0.5 s, every shown entry that has
	/// completed is removed. After another 0.4 s, the same number of unvisualized active entries is
	/// added, and showAchievements is reset to the current active set. For example, with 3 shown
	/// and 2 completed, 2 are removed and up to 2 are added; fewer appear if
	/// getNextAchievementToVisualize runs out.
	/// </summary>
	IEnumerator playAchievementAnimation()
	{
		langManager.instance.swapFonts();
		langManager.instance.setLabelText();
		
		yield return new WaitForSeconds(0.5f);
		
		int addNewAch = 0;
		foreach(cAchievement cAch in showAchievements)
		{
			if(cAch.completed)
			{
				Debug.Log("remove: "+cAch.identifier);
				lView.removeElement(cAch.identifier);
				
				addNewAch++;
			}
		}
		
		yield return new WaitForSeconds(0.4f);
		
		for(int i=0;addNewAch > i;i++)
		{
			cAchievement cAch = getNextAchievementToVisualize();
			
			if(cAch != null)
			{
				lView.addElement(cAch);
			}
		}
		
		lView.updatePosition();
		
		showAchievements.Clear();
		
		foreach(cAchievement cAch in activeAchievements)
		{
			showAchievements.Add(cAch);
		}
		
		langManager.instance.swapFonts();
	}
	
	public bool isAchievementActive(string achId)
	{
        if(!isAchievementKeyAvailable(achId))
        {
            return false;   
        }
        
		return cAchievementDefinition.achievements[achId].active;
	}

    /// <summary>
    /// Compares levelIndex with the loaded level directly, so -1 is treated like any other value
    /// here, unlike the level guard in the progress methods.
    /// </summary>
    public bool isLevelIndexAchievementIndex(string achId)
	{
		if(!isAchievementKeyAvailable(achId))
		{
			return false;   
		}

		if(cAchievementDefinition.achievements[achId].levelIndex == LevelIndexManager.loadedLevel)
		{
			return true;
		}

		return false;
	}

    /// <summary>
    /// Passes the same guards as setCurrentValue except the ignored-level check, but writes only
    /// when the entry is active. For an inactive entry, allowCompletionIfNotActive lets the call
    /// through without any effect.
    /// </summary>
    public void setConditionValue(string achId, bool val)
    {
		if(!achievementManagerActive)
		{
			return;
		}
		
        if(!isAchievementKeyAvailable(achId))
        {
            return;   
        }
        
        if(!cAchievementDefinition.achievements[achId].allowCompletionIfNotActive && !cAchievementDefinition.achievements[achId].active)
        {
            return; 
        }

        // A levelIndex of -1 means the entry counts in every level; otherwise the loaded level
        // must match.
        if(cAchievementDefinition.achievements[achId].levelIndex != -1 && cAchievementDefinition.achievements[achId].levelIndex != LevelIndexManager.loadedLevel)
        {
            return; 
        }
        
        if(cAchievementDefinition.achievements[achId].active)
		{
            cAchievementDefinition.achievements[achId].condition = val;
        }
    }
	
	/// <summary>
	/// Writes the counter with no switch, active or level check and without testing for completion.
	/// The setter still clamps the value to endValue.
	/// </summary>
	public void setStartValue(string achId, int count)
	{
        if(!isAchievementKeyAvailable(achId))
        {
            return;   
        }
        
        cAchievementDefinition.achievements[achId].curValue = count;
    }
	
	/// <summary>
	/// Only the level guard applies. Lowering endValue below the counter does not complete the
	/// entry until the next setCurrentValue or addCount tests it.
	/// </summary>
	public void setEndValue(string achId, int count)
	{
        if(!isAchievementKeyAvailable(achId))
        {
            return; 
        }

		if(cAchievementDefinition.achievements[achId].levelIndex != -1 && cAchievementDefinition.achievements[achId].levelIndex != LevelIndexManager.loadedLevel)
		{
			return; 
		}

        cAchievementDefinition.achievements[achId].endValue = count;
		Debug.Log("cAchievementDefinition.achievements[achId].endValue: "+cAchievementDefinition.achievements[achId].endValue);
    }
	
	/// <summary>
	/// Raises the target with no level check; for example, endValue 5 plus 3 gives 8. The
	/// description keeps the old number until setText runs again.
	/// </summary>
	public void addEndValue(string achId, int count)
	{
        if(!isAchievementKeyAvailable(achId))
        {
            return; 
        }

        cAchievementDefinition.achievements[achId].endValue += count;
		Debug.Log("cAchievementDefinition.achievements[achId].endValue: "+cAchievementDefinition.achievements[achId].endValue);
    }
	
	public void setCurrentValue(string achId, int count)
	{
		if(!achievementManagerActive)
		{
			return;
		}
		
        if(!isAchievementKeyAvailable(achId))
        {
            return;
        }
        
        if(!cAchievementDefinition.achievements[achId].allowCompletionIfNotActive && !cAchievementDefinition.achievements[achId].active)
        {
            return; 
        }

        if(cAchievementDefinition.achievements[achId].levelIndex != -1 && cAchievementDefinition.achievements[achId].levelIndex != LevelIndexManager.loadedLevel)
        {
            return; 
        }
        
        if(!isAchievementAllowed())
        {
            return; 
        }
        
        // Marks a pending sync before the counter changes, even when this value completes nothing.
        achievementHasUpdated = true;
        
        cAchievementDefinition.achievements[achId].curValue = count;
		
		isAchievementCompleted(cAchievementDefinition.achievements[achId]);
		Debug.Log("cAchievementDefinition.achievements[achId].endValue: "+cAchievementDefinition.achievements[achId].endValue);
    }
	
	/// <summary>
	/// Adds one to the counter and returns true only when this increment completed the entry. For
	/// example, curValue 4 of endValue 5 becomes 5 and completes. Once completed, the entry is
	/// inactive, so later calls stop at the active guard unless allowCompletionIfNotActive is set.
	/// </summary>
	public bool addCount(string achId)
	{
		if(!achievementManagerActive)
		{
			return false;
		}
		
        if(!isAchievementKeyAvailable(achId))
        {
            return false; 
        }
        
        if(!cAchievementDefinition.achievements[achId].allowCompletionIfNotActive && !cAchievementDefinition.achievements[achId].active)
        {
            return false; 
        }

        if(cAchievementDefinition.achievements[achId].levelIndex != -1 && cAchievementDefinition.achievements[achId].levelIndex != LevelIndexManager.loadedLevel)
        {
            return false; 
        }
        
        if(!isAchievementAllowed())
        {
            return false; 
        }
        
        achievementHasUpdated = true;
        
        cAchievement cAch = cAchievementDefinition.achievements[achId];
        cAch.curValue += 1;

        if(cAch.doSound)
        {
            // Sent with the default SendMessage options, which Unity reports as an error when no
            // component on the manager's GameObject has playSound.
            instance.gameObject.SendMessage("playSound","achAdd");
        }
        
		return isAchievementCompleted(cAch);
	}
	
	/// <summary>
	/// Completes the entry once its counter has reached the target, picks a fresh active set and
	/// recursively checks each new active entry. Newly activated entries already at their target
	/// therefore complete in a chain within one call. An already completed entry returns false.
	/// </summary>
	bool isAchievementCompleted(cAchievement cAch)
	{
		if(!cAch.completed && cAch.curValue >= cAch.endValue)
		{
            completeAchievement(cAch);
            
			this.activeAchievements = getNextAchievements(maxActivceAchievements);
			
			foreach(cAchievement a in this.activeAchievements)
			{
				isAchievementCompleted(a);
			}
			
			Debug.Log("cAch.completed");
			
			return true;
		}
		
		return false;
	}
	
	void completeAchievement(cAchievement cAch)
	{
        // Forcing the counter through the setter also sets modified, so the sync includes this
        // entry. Clearing active and setting completed keeps getNextAchievements from choosing it
        // again.
        cAch.curValue = cAch.endValue;
        cAch.completed = true;
		cAch.active = false;
		
		showHint(cAch);
		AwardManager.instance.awardByObject(cAch.award);
		// Progress is saved on every completion as well as on pause.
		cAchievementDefinition.saveData();
        
        instance.gameObject.SendMessage("playSound","achSolved");
        // The synch posts only while achievementHasUpdated is set, and only completed entries with
        // modified set.
        achievementHasUpdated = true;
        synchAchievementsWithGameCenter();
        calcMultiplicator();
        
        EventTracker.LogEvent(cAch.identifier+"_AchCompleted");
	}
    
    /// <summary>
    /// The multiplier is 10 plus one per completed entry, stored as an integer and sent as tenths.
    /// With 3 completed, 13 is saved under achMult and setAchMult receives 1.3.
    /// </summary>
    void calcMultiplicator()
    {
        int val = 10;
        foreach (cAchievement ach in cAchievementDefinition.achievements.Values)
        {
            if(ach.completed)
            {
                val++;   
            }
        }
        
        gCodec.createNewTable();
        gCodec.addValue("achMult",val);
        gCodec.save("sval");
        
        if(messageTarget)
        {
            messageTarget.SendMessage("setAchMult",(float)val/10.0f,SendMessageOptions.DontRequireReceiver);
        }   
    }
	
	/// <summary>
	/// Walks the table in dictionary enumeration order and takes the first maxCount entries that
	/// are allowed and not completed. Each one taken is marked active and gets its texture loaded
	/// from the images folder, by imageId or, when that is empty, by identifier. Entries not taken
	/// keep whatever active flag they had.
	/// </summary>
	List<cAchievement> getNextAchievements(int maxCount)
	{
		int counter = 0;
		List<cAchievement> list = new List<cAchievement>();
		
		foreach(KeyValuePair<string, cAchievement> ach in cAchievementDefinition.achievements)
		{
			cAchievement cAch = ach.Value;
			if(cAch.allowed && !cAch.completed)
			{
				cAch.active = true;

				if(cAch.imageId.notNullOrEmpty())
				{
					cAch.image = AssetBundleManager.instance.loadResource(resPath+"images/",cAch.imageId,"Resources2") as Texture2D;
				}
				else
				{
					cAch.image = AssetBundleManager.instance.loadResource(resPath+"images/",cAch.identifier,"Resources2") as Texture2D;
				}

				list.Add(cAch);
				
				counter++;
				if(counter>=maxCount)
				{
					break;
				}
			}
		}
		
		return list;
	}
	
	/// <summary>
	/// Returns the first active, uncompleted entry not yet on screen and marks it visualized, or
	/// returns null when none remains.
	/// </summary>
	cAchievement getNextAchievementToVisualize()
	{
		foreach(KeyValuePair<string, cAchievement> ach in cAchievementDefinition.achievements)
		{
			cAchievement cAch = ach.Value;
			if(cAch.allowed && !cAch.completed && cAch.active && !cAch.visualized)
			{
				cAch.visualized = true;
				return cAch;
			}
		}
		
		return null;
	}
	
	public bool isAchievementKeyAvailable(string achId)
	{
		
		if(cAchievementDefinition.achievements.ContainsKey(achId))
		{
           return true;   
    	}
		
		return false;
	}
	
	/// <summary>
	/// Each completion creates its own hint view holding that one entry, destroyed after 5 s.
	/// lViewHint keeps only the latest one.
	/// </summary>
	void showHint(cAchievement cAch)
	{
		lViewHint = ListView.createListView("listViewHint");
		lViewHint.addElement(cAch);
		lViewHint.updatePosition();
        
        lViewHint.destroyListAfter(5.0f);

	}
    
    /// <summary>
    /// Completes active checkOnLevelEnd entries bound to the loaded level, or to none, when the
    /// counter has reached the target or the condition is still true. Because condition starts true
    /// and OnLevelWasLoaded re-arms it, such an entry completes unless setConditionValue cleared it
    /// during the level. The active set is refreshed once, after the loop.
    /// </summary>
    public void checkOnLevelEnd()
    {
        bool updateAchievementArray = false;
        Debug.Log("checkOnLevelEnd------");
        
        foreach(cAchievement ach in this.activeAchievements)
        {
            if(ach.checkOnLevelEnd)
            {
                Debug.Log("checkOnLevelEnd 2 ------");
                if(ach.levelIndex != -1 && ach.levelIndex != LevelIndexManager.loadedLevel)
                {
                    continue;
                }    
                Debug.Log("checkOnLevelEnd 3 ------");
                if(!ach.completed)
                {    
                    Debug.Log("checkOnLevelEnd 4 ------");
                    Debug.Log(ach.title);                 
                    if(ach.curValue >= ach.endValue || ach.condition)
                    {
                        Debug.Log("checkOnLevelEnd 5 ------");
                        completeAchievement(ach);
                        updateAchievementArray = true;
                        Debug.Log("cAch.completed");
                    }
                }    
            }
        }
        
        if(updateAchievementArray)
        {
            this.activeAchievements = getNextAchievements(maxActivceAchievements);   
        }
    }
    
    void getAchievementListFromGameCenter()
    {
    }
    
    public void synchAchievementsWithGameCenter()
    {
        Debug.Log("synchAchievementsWithGameCenter");
        // When offline, nothing is posted and the pending flag stays set for a later call.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        
        if(!this.achievementHasUpdated)
        {
            return;   
        }
        
        Debug.Log("achievementHasUpdated");
        
        // Each completed entry with modified set is posted at 100 percent. modified is not cleared
        // here, so the same entry is posted again on later syncs until a level load clears it.
        foreach(cAchievement ach in cAchievementDefinition.achievements.Values)
        {
            if(ach.modified && ach.completed)
            {
                if(Preferences.instance.freeSuffix)
                {
                    GameServiceManager.instance.PostAchievement(ach.identifier+"_free", 100.0f);
                }
                else
                {
                    GameServiceManager.instance.PostAchievement(ach.identifier, 100.0f);
                }
            }    
        }    
    }
}
