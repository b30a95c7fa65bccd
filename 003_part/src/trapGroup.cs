/*
 * Groups traps. After a short startup wait it deactivates every listed activate object.
 * playerEntered reactivates them and, 0.25 s later, broadcasts initObject through this object's
 * hierarchy, while stopTraps sends stopObject to each stop object.
 */
using UnityEngine;
using System.Collections;

public class trapGroup : MonoBehaviour {
	
	public GameObject[] activateObjects;
	public GameObject[] stopObjects;
	
	public IEnumerator Start () {
		yield return new WaitForSeconds(0.01f);
		if(activateObjects.Length!=0)
		{
			foreach (GameObject actObj in activateObjects)
            {
                if(actObj)
                {
                    actObj.SetActiveRecursively(false);
                }
            }
		}
	}
	
	public IEnumerator playerEntered()
	{
	
		if(activateObjects.Length!=0)
		{
			foreach (GameObject actObj in activateObjects)
            {
                if(actObj)
                {
                    actObj.SetActiveRecursively(true);
                }
            }
		}
			
		// The pause gives the reactivated objects a moment before initObject reaches them.
		yield return new WaitForSeconds(0.25f);
		BroadcastMessage("initObject");			
		
	}
	
	public void stopTraps()
	{
		if(stopObjects.Length!=0)
		{
			foreach (GameObject stopObj in stopObjects)
			{
				stopObj.SendMessage("stopObject");	
			}		
		}
		
	}

}
