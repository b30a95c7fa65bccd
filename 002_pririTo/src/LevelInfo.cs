/*
 * Holds a level index and a level name as editable public fields; it has no behaviour.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour 
{
	public int loadedLevel;
	public string loadedLevelName;


}
