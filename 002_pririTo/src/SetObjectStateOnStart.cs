/*
 * Applies setup chosen in the inspector to its own object during Awake: destruction by platform or
 * build flag, reparenting, a random yaw and timed destruction, with a name-based destroy added in
 * Start. Destroy only takes effect at the end of the frame, so the later Awake steps still run on
 * an object already marked for removal. Awake and Start are each wrapped in begin and end calls to
 * DiagnosticManager.
 */
using UnityEngine;

public class SetObjectStateOnStart : MonoBehaviour {

	public GameObject useAsParent;
	public GameObject[] useAsChild;
	public bool rotateRandomY;
	public float destroyAfter;
	public float floorOffset;
	public bool destroyRoot;
	public string destroyByName;
	public bool breakDynBatching;
	public int destroyIfUnderIOSVersion;
    public bool destroyIfGameCenterNotAvailable;
	public bool destroyIfAndroid;
	public bool destroyIfNormalBuild;
	public bool destroyIfChineseBuild;
	
	
	
	void Awake ()
	{
	    DiagnosticManager.AwakeBegin(this);
   		//Destroy if Android platform
		if(this.destroyIfAndroid&&Application.platform==RuntimePlatform.Android)
			GameObject.Destroy(this.gameObject);
		
		// SetActive(false) hides the object at once, because Destroy is deferred to the end of the
		// frame.
		if(this.destroyIfChineseBuild && pririTo.Singleton<Preferences>.instance.isChineseBuild)
		{
			this.gameObject.SetActive(false);
			GameObject.Destroy(this.gameObject);
		}
		if(this.destroyIfNormalBuild && !pririTo.Singleton<Preferences>.instance.isChineseBuild)
		{
			this.gameObject.SetActive(false);
			GameObject.Destroy(this.gameObject);
		}
		
		if(this.destroyRoot)
		{
			// Children are detached first so they outlive the destruction of this root object.
			this.transform.DetachChildren();
			GameObject.Destroy(this.gameObject);
		}
		
		if(this.useAsParent!=null)
		{
			// Setting parent this way keeps the object's world position, so only its place in the
			// hierarchy changes.
			this.gameObject.transform.parent= this.useAsParent.transform;
		}
		
		if(this.useAsChild!=null)
		{
			foreach(GameObject currentChild in this.useAsChild)
			{
				currentChild.transform.parent = this.gameObject.transform;
			}
		}
		
		if(this.rotateRandomY)
		{
			Quaternion emptyRotation = new Quaternion(0,0,0,0); 
			// Keeps the current x and z angles and picks a new yaw anywhere in the range 0 to 360
			// degrees.
			emptyRotation.eulerAngles = new Vector3(this.transform.localEulerAngles.x,Random.Range(0f,360f),this.transform.localEulerAngles.z);	
			this.transform.localRotation = emptyRotation;
		}
		
		// Zero means no timed destroy; a value of 2.5 removes the object 2.5 seconds after Awake.
		if( this.destroyAfter !=0)
		{
			GameObject.Destroy(this.gameObject,this.destroyAfter);
		}
		
		if(this.breakDynBatching)
		{
		}
		
		DiagnosticManager.AwakeEnd(this);
	}
	
	// Use this for initialization
	void Start () {
        DiagnosticManager.StartBegin(this);
		// This is a substring match: with destroyByName set to "Tmp", an object named "RockTmp01"
		// is destroyed.
		if(this.destroyByName!=string.Empty && this.gameObject.name.IndexOf(this.destroyByName)!=-1)
			GameObject.Destroy(this.gameObject);
		
	    DiagnosticManager.StartEnd(this);
	}
	
}
