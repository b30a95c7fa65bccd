/*
 * Turns trigger entries into named messages on this object. Start must run first, because it
 * builds the lookup table from each action's objectName and tagName. OnTriggerEnter first checks,
 * when triggerOnRbEnter is set, for a fast-moving rigidbody and sends "triggerObject" for it.
 * Otherwise it looks up the entering object by name and then by tag, waits funcDelay if that is
 * non-zero, and sends funcName with the entering GameObject.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class action
{
	public string objectName;
	public string tagName;
	public string funcName;
	public float funcDelay;
}

[Serializable]
public class actionDistributor : MonoBehaviour 
{
	public bool triggerOnRbEnter;
	private bool triggerActive;
	//list
	public action[] enterActions;
	private Hashtable htActions;
	//list

	public void Start ()
	{
		//initialize hashtable
		htActions = new Hashtable();
		
		//iterate through all actions
		for(int x = 0; x < enterActions.Length; x++)
		{
			// Hashtable.Add throws on a key that is already present, so two actions with the same
			// objectName, or a name that equals another action's tag, make Start fail.
			if(enterActions[x].objectName != "") htActions.Add(enterActions[x].objectName, enterActions[x]);
			if(enterActions[x].tagName != "") htActions.Add(enterActions[x].tagName, enterActions[x]);	
		}
		
		//set active state
		triggerActive = true;
	}

	public IEnumerator OnTriggerEnter (Collider @object)
	{		
		//check for active
		if(triggerActive == true)
		{
			//forbidden hits
			if(this.collider == @object.collider) yield break;
			if(@object.gameObject.name == "cbHit") yield break;
				
			//trigger moving rb objects
			if(triggerOnRbEnter == true)
			{
				if(@object.rigidbody != null)
				{
					// A speed above 1 unit per second counts as moving; slower bodies fall through
					// to the name and tag lookup.
					if(@object.rigidbody.velocity.magnitude > 1)
					{
						gameObject.SendMessage("triggerObject", @object.gameObject);
						yield break;
					}
				}
				else if(@object.transform.parent != null && @object.transform.parent.rigidbody != null) 
				{
					if(@object.transform.parent.rigidbody.velocity.magnitude > 1)
					{
						gameObject.SendMessage("triggerObject", @object.gameObject);
						yield break;
					}
				}
			}
			
			string objTag = @object.gameObject.tag.ToString();
			string objName = @object.gameObject.name.ToString();
			
			// An empty tag or name becomes the key "null", so an action entered with that text
			// matches such objects.
			if(objTag == String.Empty) objTag = "null";
			if(objName == String.Empty) objName = "null";
			
			action act = new action();
	
			if(htActions.ContainsKey(objName))
			{
				object h = htActions[objName];
				act = (action)h;
			}
			
			// The tag is checked after the name, so when both match, the tag's action replaces the
			// name's.
			if(htActions.ContainsKey(objTag))
			{
				object h2 = htActions[objTag];
				act = (action)h2;
			}

			// With no match, act is the blank action created above, whose funcName is null, so
			// nothing is sent.
			if(act.funcName != null && act.funcName != String.Empty)
			{
				if(act.funcDelay != 0)
				{
					yield return new WaitForSeconds(act.funcDelay);
				}
				
				// The collider can be destroyed during the delay; Unity's overloaded null check
				// then skips the message.
				if(@object != null) gameObject.SendMessage(act.funcName.ToString(), @object.gameObject);
			}
		}
	}
}
