/*
 * Deactivates enemies on layer 15 that are farther from this object than the far clipping plane,
 * and reactivates nearer ones. It checks a limited number per frame using a rolling cursor. Start
 * reads the plane once, so later changes to global.farClippingPlane are not seen.
 * deactivateEnemyClipping and activateEnemyClipping pause and resume the per-frame checks.
 */
using UnityEngine;

[System.Serializable]
public class enemyClipping : MonoBehaviour
{			
	globals global  ;
	
	int enemyIndex;
	GameObject [] enemyObjects;
	int enemiesPerFrame;
	
	bool clippingActive;
	
	float fP;
	float nP;
	
	public void  Start (){
		DiagnosticManager.StartBegin(this);
		GameObject globalsObject = GameObject.FindWithTag("globals");
		if ( globalsObject ){ global = globalsObject.GetComponent("globals") as globals; }
		enemyObjects = GameObject.FindGameObjectsWithTag("enemy");
		enemiesPerFrame = enemyObjects.Length;
		clippingActive = true;
		// Both limits come from the far plane and are fixed here; a getRenderDetail() of 1 pulls
		// each in by 3.
		fP = global.farClippingPlane;
		nP = global.farClippingPlane;
		if( lodInfo.getRenderDetail() == 1 ){
			fP = fP - 3;
			nP = nP - 3;
		}
		// The first pass checks every enemy. Later passes are limited to global.epf, which is
		// lowered to the enemy count when larger.
		clipEnemies();
		
		if(global.epf > enemyObjects.Length ){
			global.epf = enemyObjects.Length;
		}
		enemiesPerFrame = global.epf;
		
		DiagnosticManager.StartEnd(this);
	}

	public void deactivateEnemyClipping() {
		clippingActive = false;
	}
	
	public void activateEnemyClipping() {
		clippingActive = true;
	}
	
	void clipEnemies(){
		bool activeBool = true;
		for( var counter  =  0;  counter  <  enemiesPerFrame;  counter++)
		{
			if ( enemyIndex < enemyObjects.Length && enemyObjects[enemyIndex] != null ){
				if ( enemyObjects[enemyIndex].layer == 15 ){					
					float dist = Vector3.Distance(enemyObjects[enemyIndex].transform.position,transform.position);
					if ( dist > fP ){
						if ( enemyObjects[enemyIndex].active == activeBool ){
							GameObject enemyGameRef = enemyObjects[enemyIndex];
							// global.levelG.clearFollowSlot runs before the enemy and its children
							// are deactivated, and only if the enemy was still active.
							global.levelG.clearFollowSlot(enemyGameRef);
							enemyObjects[enemyIndex].SetActiveRecursively(false);
						}
					} else if ( dist < nP ){
						if ( !enemyObjects[enemyIndex].active ){ enemyObjects[enemyIndex].SetActiveRecursively(true); }			
					} else if ( dist > nP && dist < fP ){
						if ( !enemyObjects[enemyIndex].active ){ enemyObjects[enemyIndex].SetActiveRecursively(true); }
					}
				}
			}
			// As in the other clippers, the cursor passes null slots and wraps only after the
			// loop.
			enemyIndex++;
		}
		if( enemyIndex >= enemyObjects.Length ){
			enemyIndex = 0;
		}
	}	
	
	public void  Update (){
		if( clippingActive ){ clipEnemies();}		
	}
}
