/*
 * Hides its target objects at start and shows them again when activate is called. While active, it
 * watches the control objects each frame. Once every control object is gone (destroyed or unset),
 * it destroys the targets and sends dispatchMessage with accessSystemDeactivated to its own
 * GameObject.
 */
using UnityEngine;

public class accessSystem : MonoBehaviour {
	
	public GameObject[] targetObjects;
	public GameObject[] ctrlObjects;
	private bool systemActive;
	
	public void resetObject()
	{
	}
	
	// Use this for initialization
	public void Start () 
	{
		foreach (GameObject tObj in targetObjects)
		{
			if(tObj)
				tObj.SetActive(false);
		}
	}
	
	public void Update () 
	{
		if(systemActive)
		{	
			int nullCount=0;
			if(ctrlObjects!=null)
			{
				if(ctrlObjects.Length!=0)
				{
					foreach (GameObject cObj in ctrlObjects)
					{
						if(cObj==null)
							nullCount++;
					}
				}
			}
		
			// An empty control array gives 0 >= 0, so an active system with no controls
			// deactivates on its first Update.
			if(nullCount>=ctrlObjects.Length)
				deActivate();
		}		
	}
	
	public void activate()
	{
		foreach (GameObject tObj in targetObjects)
		{
			if(tObj)
				tObj.SetActive(true);
		}
		systemActive=true;
	}
	
	
	public void deActivate()
	{
		foreach (GameObject tObj in targetObjects)
		{
			if(tObj)
				Destroy(tObj);
		}
		
		//send message for open doors etc
		gameObject.SendMessage("dispatchMessage","accessSystemDeactivated",SendMessageOptions.DontRequireReceiver);
		systemActive=false;
	}
	

}
