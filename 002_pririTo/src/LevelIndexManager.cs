/*
 * Translates between scene names and level indices, and exposes the current scene's LevelInfo.
 * Init fills a name-to-position table from levels, and the two lookups add or remove indexOffset.
 * The static properties search the scene for a LevelInfo the first time they are read and reuse it
 * afterward.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using pririTo;

public class LevelIndexManager : Singleton<LevelIndexManager>
{
	public static int loadedLevel
	{
		// If no LevelInfo exists yet, returns 0 and searches again on the next read.
		get { if(lInfo == null) { pririTo.Singleton<LevelIndexManager>.instance.setLevelData(); return lInfo != null ? lInfo.loadedLevel : 0 ; } else return lInfo.loadedLevel ; }
	}
	
	public static string loadedLevelName
	{
		get { if(lInfo == null) { pririTo.Singleton<LevelIndexManager>.instance.setLevelData(); return lInfo != null ? lInfo.loadedLevelName : string.Empty ; } else return lInfo.loadedLevelName ; }
	}
	
	public int	indexOffset = 0 ;
	
	
	public string[] levels; // world_xxx__stage_xxx.unity
	
	private Dictionary<string , int > levelsByName = new Dictionary<string , int >();
	
	private static LevelInfo lInfo ;

	void Awake()
	{
		Init();
	}

	public override void Init()
	{
		if ( initialized )
			return ;
		
		initialized = true ;
		DebugManager.Log(this , "init" , "Init Begin" ) ;
		
		// Keeps the table across scene loads.
		UnityEngine.Object.DontDestroyOnLoad( this ) ;
		
		for(int i=0; i< levels.Length; i++)
    {
		  	// Dictionary.Add throws if levels lists the same name twice.
		  	levelsByName.Add(levels[i], i);
	  }
	  
	  DebugManager.Log(this , "init" , "Init End" ) ;
	}
	
	public void setLevelData() 
	{
		DebugManager.Log( this , "setLevelData" ) ;
		UnityEngine.Object obj = UnityEngine.Object.FindObjectOfType(typeof(LevelInfo)) ;
		if(obj != null)
		{
			DebugManager.Log( this , "setLevelData != null" ) ;
			lInfo = obj as LevelInfo ;
			DebugManager.Log( this , "setLevelData: " + lInfo.loadedLevel ) ;
			DebugManager.Log( this , "setLevelData: " + lInfo.loadedLevelName ) ;
		}
		else
		{
			DebugManager.Log( this , "setLevelData: Obj = null" ) ;
		}
	}
	
	public int getLevelIndexByName( string name )
	{
		if(levelsByName.ContainsKey(name))
		{
			// With indexOffset 2, the first entry of levels gives 2.
			return levelsByName[name] + indexOffset ;
		}
		else
		{
			DebugManager.Log(this , "errors" , "getLevelIndexByName: Key not found - " + name) ;
			// 0 can also be a real index, so this value alone does not mark a miss.
			return 0;
		}
	}
	
	public string getLevelNameByIndex( int index )
	{
		// With indexOffset 2 and four levels, indices 2 through 5 are valid.
		if(index - indexOffset < 0 || index - indexOffset >= levels.Length)
		{
			DebugManager.Log(this , "errors" , "getLevelNameByIndex: Index out of range - " + index + " / " + levels.Length) ;
			return string.Empty;
		}
		
		return levels[index - indexOffset] ;
	}
}
