/*
 * Defines the full achievement set and keeps it, with its progress, in a static table keyed by
 * identifier that AchievementManager reads and changes. createAchievements empties the table, adds
 * every definition, restores the saved counters and fills the localized text, in that order, and
 * saveData writes the counters back. Some definitions are added only when
 * Preferences.instance.isChineseBuild is false. Their ids are then absent, so every manager call
 * with them fails the key check. Several later entries reuse an earlier entry's image through
 * imageId.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using pririTo;

public class cAchievementDefinition : MonoBehaviour
{
	/// <summary>
	/// Shared by every caller; createAchievements refills the same dictionary instead of replacing
	/// it. Add throws on a duplicate key, so each definition needs a unique identifier.
	/// </summary>
	public static Dictionary<string, cAchievement> achievements = new Dictionary<string, cAchievement>();
	
	/// <summary>
	/// Order matters. endValue must exist before loadData assigns curValue, because the setter
	/// clamps to it; with endValue still 0, every restored counter would become 0. setText runs
	/// last because it substitutes endValue and levelIndex.
	/// </summary>
	public static void createAchievements()
	{
		achievements.Clear();
		createDefinition();
		loadData();
        
        setText();
	}
	
	/// <summary>
	/// Each block builds one entry: an award looked up by name through AwardManager, endValue as
	/// the target, and optional flags. levelIndex ties progress to one level, with -1 (the default)
	/// meaning any level. resetOnStart restarts the counter on each level load. checkOnLevelEnd
	/// with condition true passes at level end unless the condition is cleared.
	/// allowCompletionIfNotActive accepts progress while the entry is inactive. doSound false
	/// silences the per-count sound.
	/// </summary>
	static void createDefinition()
	{
		cAchievement ach;
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "spankoTrimmKiller";
		ach.award = AwardManager.instance.getAward("smallCoinAward");
        // Goes through the setter, so the display fields are filled at once: here difValue 5,
        // percentComplete 0 and countLeft "0 / 5".
        ach.endValue = 5;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "trapCollector";
		ach.award = AwardManager.instance.getAward("smallCoinAward");
        ach.endValue = 5;
        ach.levelIndex = 4;
        // Bound to level 4 and reset on each level load while active, so all five must be
        // collected within a single visit to that level.
        ach.resetOnStart = true;
		
		achievements.Add(ach.identifier, ach);		
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "spankoFight";
		ach.award = AwardManager.instance.getAward("smallCoinAward");
        ach.endValue = 3;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "mushRoomCollector";
		ach.award = AwardManager.instance.getAward("medCoinAward");
        ach.endValue = 25;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "crateDestroyer";
		ach.award = AwardManager.instance.getAward("smallCoinAward");
        ach.endValue = 5;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "buyItems";
		ach.award = AwardManager.instance.getAward("medCoinAward");
        ach.endValue = 2;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "spankoTrampolinJump";
		ach.award = AwardManager.instance.getAward("bigCoinAward");
        ach.endValue = 15;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "gemCollectorAll";
		ach.award = AwardManager.instance.getAward("medCoinAward");
        ach.endValue = 74;
        ach.resetOnStart = true;
        ach.levelIndex = 7;
        // Counted without the per-count sound; with resetOnStart, all 74 must be collected in one
        // visit to level 7.
        ach.doSound = false;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
        if(!Preferences.instance.isChineseBuild)
        {
    		ach = new cAchievement();
    		ach.identifier = "likeOrPost";
    		ach.award = AwardManager.instance.getAward("smallCoinAward");
            ach.endValue = 1;
    		
    		achievements.Add(ach.identifier, ach);
        }
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "hedgyTouch";
		ach.award = AwardManager.instance.getAward("smallCoinAward");
        ach.endValue = 1;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "crateAgainstEnemy";
		ach.award = AwardManager.instance.getAward("medCoinAward");
        ach.endValue = 25;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "collectTwentyFiveCoins";
		ach.award = AwardManager.instance.getAward("medCoinAward");
        ach.endValue = 25;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
        if(!Preferences.instance.isChineseBuild)
        {
    		ach = new cAchievement();
    		ach.identifier = "spankoTrimmKiller2";
    		ach.award = AwardManager.instance.getAward("medCoinAward");
            ach.endValue = 25;
            // getNextAchievements loads the texture by imageId when it is set, so this entry shows
            // the base entry's image.
            ach.imageId = "spankoTrimmKiller";
    		
    		achievements.Add(ach.identifier, ach);
        }
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "dontHurtYourself";
		ach.award = AwardManager.instance.getAward("medCoinAward");
        ach.endValue = 1;
        ach.levelIndex = 5;
        ach.checkOnLevelEnd = true;
        // Passes at the end of level 5 while the condition stays true. A single count reaching
        // endValue 1 completes it too.
        ach.condition = true;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "spankoOilTrap";
		ach.award = AwardManager.instance.getAward("medCoinAward");
        ach.levelIndex = 14;
        ach.endValue = 6;
        
		achievements.Add(ach.identifier, ach);
		//==========================================================
        if(!Preferences.instance.isChineseBuild)
        {
    		ach = new cAchievement();
    		ach.identifier = "mushRoomCollector2";
    		ach.award = AwardManager.instance.getAward("bigCoinAward");
            ach.endValue = 50;
            ach.imageId = "mushRoomCollector";
    		
    		achievements.Add(ach.identifier, ach);
        }
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "enemyDestroyer";
		ach.award = AwardManager.instance.getAward("medCoinAward");
        ach.endValue = 24;
        ach.resetOnStart = true;
        ach.levelIndex = 19;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "collectFiftyCoins";
		ach.award = AwardManager.instance.getAward("medCoinAward");
        ach.endValue = 50;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
        if(!Preferences.instance.isChineseBuild)
        {
    		ach = new cAchievement();
    		ach.identifier = "crateDestroyer2";
    		ach.award = AwardManager.instance.getAward("medCoinAward");
            ach.endValue = 50;
            ach.imageId = "crateDestroyer";
    		
    		achievements.Add(ach.identifier, ach);
        }
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "avoidSavePoint";
		ach.award = AwardManager.instance.getAward("bigCoinAward");
        ach.endValue = 1;
		ach.levelIndex = 17;
        ach.checkOnLevelEnd = true;
        ach.condition = true;
        
		achievements.Add(ach.identifier, ach);
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "coinCollectorInLevel";
		ach.award = AwardManager.instance.getAward("bigCoinAward");
        ach.endValue = 3;
        ach.levelIndex = 20;
        // Progress is accepted even outside the active set, but only in level 20. Reaching 3
        // completes the entry out of turn, because isAchievementCompleted does not check active.
        ach.allowCompletionIfNotActive = true;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "dontHurtEnemy";
		ach.award = AwardManager.instance.getAward("bigCoinAward");
        ach.endValue = 1;
        ach.levelIndex = 14;
        ach.checkOnLevelEnd = true;
        ach.condition = true;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "woodDestroyer";
		ach.award = AwardManager.instance.getAward("bigCoinAward");
        ach.endValue = 10;
        ach.levelIndex = 9;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
        if(!Preferences.instance.isChineseBuild)
        {
    		ach = new cAchievement();
    		ach.identifier = "spankoFight2";
    		ach.award = AwardManager.instance.getAward("bigCoinAward");
            ach.endValue = 15;
            ach.imageId = "spankoFight";
    		
    		achievements.Add(ach.identifier, ach);
        }
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "goSwimming";
		ach.award = AwardManager.instance.getAward("smallCoinAward");
        ach.endValue = 10;
        ach.levelIndex = 14;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
        if(!Preferences.instance.isChineseBuild)
        {
    		ach = new cAchievement();
    		ach.identifier = "spankoTrimmKiller3";
    		ach.award = AwardManager.instance.getAward("bigCoinAward");
            ach.endValue = 50;
            ach.imageId = "spankoTrimmKiller";
    		
    		achievements.Add(ach.identifier, ach);
        }
		//==========================================================
        if(!Preferences.instance.isChineseBuild)
        {
    		ach = new cAchievement();
    		ach.identifier = "helmetWaster";
    		ach.award = AwardManager.instance.getAward("smallCoinAward");
            ach.endValue = 5;
    		
    		achievements.Add(ach.identifier, ach);
        }
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "flowerCollector";
		ach.award = AwardManager.instance.getAward("medCoinAward");
        ach.endValue = 25;
        ach.levelIndex = 33;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "doUppercuts";
		ach.award = AwardManager.instance.getAward("bigCoinAward");
        ach.endValue = 50;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
        if(!Preferences.instance.isChineseBuild)
        {
    		ach = new cAchievement();
    		ach.identifier = "trapCollector2";
    		ach.award = AwardManager.instance.getAward("medCoinAward");
            ach.endValue = 10;
            ach.imageId = "trapCollector";
            ach.resetOnStart = true;
            ach.levelIndex = 25;
    		
    		achievements.Add(ach.identifier, ach);
    		//==========================================================
    		ach = new cAchievement();
    		ach.identifier = "crateDestroyer3";
    		ach.award = AwardManager.instance.getAward("bigCoinAward");
            ach.endValue = 100;
            ach.imageId = "crateDestroyer";
    		
    		achievements.Add(ach.identifier, ach);
    		//==========================================================
    		ach = new cAchievement();
    		ach.identifier = "noCrazyPotion";
    		ach.award = AwardManager.instance.getAward("bigCoinAward");
            ach.endValue = 1;
            ach.levelIndex = 25;
            ach.checkOnLevelEnd = true;
            ach.condition = true;
    		
    		achievements.Add(ach.identifier, ach);
    		//==========================================================
    		ach = new cAchievement();
    		ach.identifier = "enemyDestroyer2";
    		ach.award = AwardManager.instance.getAward("bigCoinAward");
            ach.endValue = 24;
            ach.resetOnStart = true;
            ach.levelIndex = 33;
    		
    		achievements.Add(ach.identifier, ach);
    		//==========================================================
    		ach = new cAchievement();
    		ach.identifier = "gemCollectorAll2";
    		ach.award = AwardManager.instance.getAward("bigCoinAward");
            ach.endValue = 74;
            ach.imageId = "gemCollectorAll";
            ach.resetOnStart = true;
            ach.levelIndex = 22;
            ach.doSound = false;

    		achievements.Add(ach.identifier, ach);
    		//==========================================================
    		ach = new cAchievement();
    		ach.identifier = "killAllPotatos";
    		ach.award = AwardManager.instance.getAward("bigCoinAward");
            ach.endValue = 16;
            ach.resetOnStart = true;
            ach.levelIndex = 34;
            ach.doSound = true;
    		
    		achievements.Add(ach.identifier, ach);
    		//==========================================================
    		ach = new cAchievement();
    		ach.identifier = "dontHurtYourself2";
    		ach.award = AwardManager.instance.getAward("medCoinAward");
            ach.endValue = 1;
            ach.imageId = "dontHurtYourself";
            ach.levelIndex = 31;
            ach.checkOnLevelEnd = true;
            ach.condition = true;
    		
    		achievements.Add(ach.identifier, ach);
        }
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "finAllLevels";
		ach.award = AwardManager.instance.getAward("bigCoinAward");
        ach.endValue = 1;
        // No level binding and accepted while inactive, so one count in any level not listed in
        // ignoreLevels completes it.
        ach.allowCompletionIfNotActive = true;
		
		achievements.Add(ach.identifier, ach);		
		//==========================================================
		ach = new cAchievement();
		ach.identifier = "collectHundredCoins";
		ach.award = AwardManager.instance.getAward("bigCoinAward");
        ach.endValue = 100;
		
		achievements.Add(ach.identifier, ach);
		//==========================================================
	}
	
	/// <summary>
	/// Restores the counters saved under achval. With no saved table, or an id missing from it, the
	/// counter stays 0. Each restore goes through the setter, which clamps to endValue and sets
	/// modified, and an entry whose counter meets its target comes back completed.
	/// </summary>
	public static void loadData()
	{
		Hashtable val = gCodec.load("achval");
		
        if(val != null)
        {
    		foreach(cAchievement ach in achievements.Values)
    		{
    			if(val.ContainsKey(ach.identifier))
    			{
    				// Unboxed as int, matching the int values that saveData adds.
    				ach.curValue = (int)val[ach.identifier];                    
    				if(ach.curValue >= ach.endValue)
    				{
    					ach.completed = true;
    				}
    			}
    		}
        }
	}
	
	/// <summary>
	/// Writes the counter of every entry with save set (the default for all entries) under achval.
	/// Completed state is not stored; loadData rebuilds it by comparing counter and target.
	/// </summary>
	public static void saveData()
	{
		// save merges into the table, so entries with save set to false keep their old values.
		gCodec.createNewTable();
		
		foreach(cAchievement ach in achievements.Values)
		{
			if(ach.save)
			{
				gCodec.addValue(ach.identifier,ach.curValue);
			}
		}
		
		gCodec.save("achval");
	}

	/// <summary>
	/// Fills title and description from the achievment text section, then replaces the [endValue]
	/// and [levelIndex] placeholders with the entry's numbers, for example 25 for
	/// mushRoomCollector. An unbound entry shows -1 for [levelIndex]. This runs again on every
	/// language change through initValues.
	/// </summary>
	public static void setText()
	{
	    int langID = langManager.getLangID();
        langID = 0; 
        foreach(cAchievement ach in achievements.Values)
        {
            ach.title = langManager.instance.getText("achievment", ach.identifier, "title");
            ach.description = langManager.instance.getText("achievment", ach.identifier, "description");
            ach.description = ach.description.Replace("[endValue]",ach.endValue.ToString());
            ach.description = ach.description.Replace("[levelIndex]",ach.levelIndex.ToString());
        }
	}
}
