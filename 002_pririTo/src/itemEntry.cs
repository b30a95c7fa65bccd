/*
 * Restores shop item progress from saved data at Awake. Each inspector-defined itemData gets its
 * status from the table loaded under sval, and with no table the inspector values stay unchanged.
 */
using UnityEngine;
using System.Collections;

using Holoville.HOTween;
using Holoville.HOTween.Core;

[System.Serializable]
public class itemData
{
	public enum BuyMode {UPGRADEABLE = 0, 
						 CONSUMEABLE = 1} ;

	public string name;
	public Texture2D[] tex;
	public Texture2D[] alpha;

	public ResourceManager.ResourceCostBundle[] resourceCostBundles;

	public int[] cost;
	public int[] coins;
	public int status;
	public bool complete;
	public BuyMode itemBuyMode;
	public int buyMode;
	public string[] itemInfo;
	public strengthBarAddData strengthBarValues;
	public GameObject prefabObject;
	public Texture2D itemBG;
}

public class itemEntry : MonoBehaviour {

	public itemData[] enterItems;

	void Awake(){
DiagnosticManager.AwakeBegin(this);
		
		getItems();

DiagnosticManager.AwakeEnd(this);
	}

	void getItems(){

		Hashtable result = gCodec.load("sval");
		if (result != null)
		{
			foreach(itemData item in enterItems)
			{
				if(result.Contains (item.name + "St"))
				{
					item.status = (int)result [item.name + "St"];
					// An upgradeable item is complete once its status equals its number of cost
					// steps; for example, three costs and status 3 means complete.
					if(item.status == item.cost.Length && item.buyMode == 0){
						item.complete = true;
					}
				}
				// Consumable items (buyMode 1) then take their status from the plain-name key,
				// overriding any St value. The cast unboxes, so the stored value must be a boxed
				// int.
				if(item.buyMode==1 && result.Contains(item.name)){
					item.status = (int)result [item.name];
				}
			}
		}
	}

}
