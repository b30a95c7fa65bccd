/*
 * Keeps the arcade game list and drives the arcade menu: paging through games, resetting a game's
 * rounds, starting the game or a pending tutorial, and switching between the menu and the shop. On
 * Start, each entry's rounds come from the "sval" table under its name plus "R", and its score is
 * the sum of all values stored under its name. currentIndex follows the menu's scrolling and stays
 * between 0 and the last entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class miniGamesDataDef {
	public string name;
	public string displayName;
	public Texture2D tex;
	public int score;
	public int round;
	public bool active;
}

[System.Serializable]
public class minigamesManager : MonoBehaviour {
	
	public List<miniGamesDataDef> iEntry;
	public GameObject mGamesUI;
	public GameObject shopGUI;
	public GameObject resourceObject;
	
	private int currentIndex;
	

	void Start(){
		currentIndex = 0;
		
		Hashtable tempTable = gCodec.load("sval");
		// If there is no sval table, neither rounds nor scores are loaded, even when per-game
		// score tables exist.
		if(tempTable != null){
			foreach(miniGamesDataDef item in iEntry ){
				if(tempTable.Contains(item.name + "R")){
					item.round = (int)tempTable[item.name + "R"];
				}
				
				Hashtable scores = gCodec.load(item.name);
				int localScore = 0;
				if(scores != null){
					foreach (string key in scores.Keys) {
						// Each value is parsed from its string form, so it must be an integer
						// string; stored values 120 and 80 give a score of 200.
						int val = int.Parse(scores[key].ToString());
						localScore += val;
					}
				}
				item.score = localScore;
			}
		}
		
		cGlobals.hideActivityView();
		
		StartCoroutine(hideGUI());
	}
	
	public void getTapPoints(){
	}
	
	IEnumerator hideGUI(){
		yield return new WaitForSeconds(0.001f);
		shopGUI.SetActiveRecursively(false);
		resourceObject.SetActiveRecursively(false);
	}
	
	public void nextItem(forwardFuncDef param){
		// Stops at the last entry, so scrollUp is sent only when the index actually moves.
		if(currentIndex < (iEntry.Count-1)) {
			currentIndex++;
			mGamesUI.SendMessage("scrollUp");
		}
	}
	
	public void prevItem(forwardFuncDef param){
		if(currentIndex > 0){
			currentIndex--;
			mGamesUI.SendMessage("scrollDown");
		}
	}
	
	public void nextItemSlide(){
		if(currentIndex < (iEntry.Count-1)) {
			currentIndex++;
			mGamesUI.SendMessage("scrollUp");
		}
	}
	
	public void prevItemSlide(){
		if(currentIndex > 0){
			currentIndex--;
			mGamesUI.SendMessage("scrollDown");
		}
	}
	
	public void askForReset(){
		dBoxCreate.instance.restartArcade("restartGame", gameObject);
		hideMenu();
	}
	
	private void startGame(){
		bool tutor = false;
		Hashtable valTable = gCodec.load("sval");
		string tutorScene = string.Empty;
		// Nothing is added, so saving "sval" keeps it as it is.
		gCodec.createNewTable();
		// A nonzero nextTutor value loads a tutorial scene instead and saves the chosen game's
		// name as backLevel; only 1001, 1002 and 1003 map to scene names.
		if(valTable != null && valTable.Contains("nextTutor") ){
			int val = (int)valTable["nextTutor"];
			if( val != 0){
				if( val == 1001 ){
					tutorScene = "Tutorial_Grab";
				}
				if( val == 1002){
					tutorScene = "Tutorial_Slide";
				}
				if( val == 1003){
					tutorScene = "Tutorial_Uppercut";
				}
				tutor = true;
				
				PlayerPrefs.SetString("backLevel", iEntry[currentIndex].name);
			}
		}
		
		
		gCodec.save("sval");
		if(tutor == true){
			cGlobals.instance.loadLevel(tutorScene);
		} else {
			cGlobals.instance.loadLevel(iEntry[currentIndex].name);
		}
		
	}
	
	public void restartGame(forwardFuncDef param){
		// paramInt[0] of 1 confirms the reset: the chosen game's rounds go to 0 and the game starts;
		// any other answer brings the menu back.
		if(param.paramInt[0] == 1){
			gCodec.createNewTable();
			gCodec.addValue(iEntry[currentIndex].name + "R", 0);
			gCodec.save("sval");
			hideMenu();
			startGame();
		} else {
			showMenu();
		}
	}
	
	public void loadMainMenu(){
		cGlobals.instance.loadLevel("mainMenu");
	}
	
	private void showMenu(){
		mGamesUI.SetActiveRecursively(true);
	}
	
	private void hideMenu(){
		mGamesUI.SetActiveRecursively(false);
	}
	
	public void openShop(){
		hideMenu();
		resourceObject.SetActiveRecursively(true);
		shopGUI.SetActiveRecursively(true);
		updateView();
	}
	
	private void updateView(){
		shopGUI.BroadcastMessage("updateView",(float)1f);
	}
	
	public void closeShop(){
		showMenu();
		resourceObject.SetActiveRecursively(false);
		shopGUI.SetActiveRecursively(false);
	}
}
