/*
 * Acts as a checkpoint. When the player enters, it sets the respawn point, plays effects, shows a
 * text box for two seconds and clears an achievement condition. It then may destroy a listed set
 * of level objects to free memory.
 */
using UnityEngine;

[System.Serializable]
public class savePoint : MonoBehaviour {
	private globals global;
	
	public bool destroyOnlyIfRamBound;
	
	public GameObject[] objectsToDestroy; // box, saveGem and the rotator
	public GameObject rotator;
	public GameObject saveGem;
	public ParticleEmitter pEmitter;
	
	public void Start () {
	 	var obj = GameObject.FindWithTag ("globals");
	 	global = (globals)obj.GetComponent ("globals");
	}
		
	public void playerEntered(GameObject @object){
		var script = this;
		global.playerCtrl.setRespawnTransform(transform);
		Destroy(rotator);
		audio.Play();
		pEmitter.emit	= true;
		
		var textBox = dBoxCreate.instance.checkPointBox(string.Empty);
		Destroy(textBox,2);
		
		langManager.instance.swapFonts();
		AchievementManager.instance.setConditionValue("avoidSavePoint",false);
		
		// Cleanup runs always, unless destroyOnlyIfRamBound is set, in which case it runs only on
		// devices that lodInfo reports as RAM-bound.
		if(objectsToDestroy != null && objectsToDestroy.Length>0)
			if(destroyOnlyIfRamBound==true) {
				if(lodInfo.isRamBound()==true) script.destroyOldGameObjects();
			}else{
				script.destroyOldGameObjects();
			}
	}	
	//For low ram devices old game objects will be destroyed. objectsToDestroy hold all GO's for removal
	private void destroyOldGameObjects(){
		foreach(var d in objectsToDestroy)
			if(d) Destroy(d);
		
		// Clearing the array makes any later entry skip the cleanup; UnloadUnusedAssets then frees
		// what the destroyed objects used.
		objectsToDestroy	= null;
		Resources.UnloadUnusedAssets();
	}
}
