using UnityEngine;
using System;

[Serializable]
public class raycastObjectPlacer : MonoBehaviour
{
	private globals global;
	public GameObject[] renderObjects;
	public Collider targetCollider;
	public bool destroyCollider;
	public GameObject targetMesh;
	public float sampleDistance;
	public float turbulence;
	public float baldness;
	public float yOffset;
	public float colliderScaleFactor = 1;
	//xzStartPosOffset
	public Vector2 xzStartPosOffset;
	//xzStartPosOffset
	//scaleFactorXZ
	public Vector2 xzScaleFactor = new Vector2(1, 1);
	//scaleFactorXZ
	public Vector2 extendBounds = new Vector2(-0.68f, -0.68f);
	//vertex turbulence
	public Vector2 vertexTurbulence;
	//vertex turbulence
	//bending
	public Vector2 vertexBending;
	//bending
	public string objectTag; //standard set tag
	public int objectLayer = 11;
	public bool batchObjects = true;
	//grass
	private Vector3 mainLightDir;
	private int[] clippingPlaneDivision;
	//grass
	//confirmed obstructions
	private int groundMask = 256;
	private int obstacleMask = 4096;
	private int shadowMask;
	//confirmed obstructions
	
	public void Start()
	{
		GameObject objGlobal = GameObject.FindWithTag("globals");	//find globals obj
		global = objGlobal.GetComponent("globals") as globals;	//get script from globals obj
	
		//determine if object is a grass package
		if(!lodInfo.isGrass()) return;
			
		spawnObjects();
	}
	
	//create a surface of objects
	public void spawnObjects()
	{
		//grass
		float halfClippingPlane = 2.85f;
		float quarterClippingPlane = 2.50f;
		//grass
		
		clippingPlaneDivision = new int[] {(int)halfClippingPlane, (int)halfClippingPlane, (int)halfClippingPlane, 
									 (int)halfClippingPlane, (int)halfClippingPlane, (int)quarterClippingPlane};

		//set detailed render mode
		if(lodInfo.getRenderDetail() == 3) sampleDistance += 0.135f;
		if(lodInfo.getRenderDetail() == 4) 
		{
			sampleDistance += 0.225f;
			turbulence += 0.05f;
		}

		//global rule overhead
		sampleDistance += 0.085f;
		turbulence += 0.025f;
		
		//shadow mask
		shadowMask = groundMask | obstacleMask;
	
		//find main light
		GameObject obj = GameObject.FindWithTag("mainLight");
		if(obj != null) mainLightDir = obj.transform.forward;
	
		//feed surface information
		Vector3 pos = targetCollider.transform.position;
		Vector3 forw = targetCollider.transform.forward;
		Vector3 right = targetCollider.transform.right;
		Vector3 up = targetCollider.transform.up;
		Vector3 scale = targetCollider.transform.localScale;
		
		//set target mesh size with placement size
		targetCollider.transform.localScale = targetCollider.transform.localScale * colliderScaleFactor;
		
		//get target mesh size
		BoxCollider boxCollider = targetCollider as BoxCollider;
		
		float tSizeX;
		float tSizeY;
		float tSizeZ;
		
		if(boxCollider)	//if a box collider
		{
			//add for boxes
			tSizeX = (boxCollider.size.x * this.transform.localScale.x) * colliderScaleFactor;
			tSizeY = (boxCollider.size.y * this.transform.localScale.y);
			tSizeZ = (boxCollider.size.z * this.transform.localScale.z) * colliderScaleFactor;
			
		}		
		else			//if any other collider
		{
			tSizeX = targetCollider.bounds.size.x;
			tSizeY = targetCollider.bounds.size.y;
			tSizeZ = targetCollider.bounds.size.z;
		}
		
		//destroy the collider
		if(destroyCollider) Destroy(targetCollider);	

		//keep within bounds
		tSizeX += extendBounds.x;
		tSizeZ += extendBounds.y;

		//get the starting position			
		Vector3 startPos = pos - (right * (tSizeX / 2)) - (forw * (tSizeZ / 2)) + (up * (tSizeY / 2));
		startPos.y += yOffset;
		
		//xzStartPosOffset
		startPos += (right * xzStartPosOffset.x);
		startPos += (forw  * xzStartPosOffset.y);
		//xzStartPosOffset
		
		//calculate the row and column offset
		float itemsPerColumn = Mathf.Round(tSizeZ / sampleDistance);
		float itemsPerRow    = Mathf.Round(tSizeX / sampleDistance);
		
		//increase distance between lines to prepare grass for scaling
		float colOffset = tSizeZ / itemsPerColumn;
		float rowOffset = tSizeX / itemsPerRow;
		
		//scaleFactorXZ
		itemsPerColumn += 1;
		itemsPerRow    += 1;
		//scaleFactorXZ

		//create a sampling group
		GameObject sampleGroup = new GameObject();
		sampleGroup.name = gameObject.name + "_Group";	//assign sampling target name
		sampleGroup.transform.position = this.transform.position;
		Vector3 currentObjPos = startPos;
		
		//used to test the object instantiate performance
		float startTime = Time.realtimeSinceStartup;
		
		//nested for that creates the rows and columns
		for(int x = 0; x < itemsPerColumn; x++)
		{
			Vector3 startRow = currentObjPos;
			
			for(int y = 0; y < itemsPerRow; y++)
			{
				//walkaround for collider problem
				Vector3 findCheckPos = currentObjPos;
				// The ray starts 10 units higher so it begins above the surface it must hit.
				findCheckPos.y += 10;
				//walkaround for collider problem
				
				RaycastHit hit;
				if (Physics.Raycast (findCheckPos, -up, out hit, Mathf.Infinity, groundMask)) 
				{
					// Only ground hits tagged "pO" get grass; rows still advance when nothing is
					// placed.
					if(hit.collider.gameObject.tag == "pO")
					{
						Vector3 objectPos = currentObjPos;
							objectPos += 
								forw * UnityEngine.Random.Range(0, turbulence) + right * UnityEngine.Random.Range(0, turbulence);
						
						GameObject createdObj = Instantiate(renderObjects
						[
							UnityEngine.Random.Range(0, renderObjects.Length)
						], objectPos, Quaternion.identity) as GameObject;
						
						createdObj.transform.eulerAngles = new Vector3(0, UnityEngine.Random.Range(0.0f, 360.0f), 0);
						createdObj.tag = objectTag;
						createdObj.layer = objectLayer;
						
						float yPos = currentObjPos.y;
						Vector3 newY = sampleGroup.transform.position;
						newY.y = yPos;
						// The group's height follows the last placed item, and objects are
						// parented after this move.
						sampleGroup.transform.position = newY;
						createdObj.transform.parent = sampleGroup.transform;
					
						float vertexTurb = UnityEngine.Random.Range(vertexTurbulence.x, vertexTurbulence.y);
						float vertexbending = UnityEngine.Random.Range(vertexBending.x, vertexBending.y);
						float mixedColor = 1;
						
						RaycastHit checkShadow;
						// The ray is cast from one unit along the light direction back toward this
						// point; a "dS" hit lowers alpha to between 0.35 and 0.65.
						if(Physics.Raycast (currentObjPos + mainLightDir, -mainLightDir, out checkShadow, 
						Mathf.Infinity, shadowMask)
						&& checkShadow.collider.gameObject.tag == "dS")
						{
							// Example: a hit distance of 2 gives 0.5; any distance of 5 or more
							// gives 0.65 after the clamp.
							mixedColor = Mathf.Clamp(Mathf.Min(checkShadow.distance, 5) / 4, 0.35f, 0.65f);
						}
						
						// Red stores turbulence, green stores bending, and alpha stores shadow;
						// the shader reads these per object.
						Color setColor = new Color(vertexTurb, vertexbending, 0, mixedColor);
						changeVertexColor(createdObj, setColor);
					}
				}
				
				//save current row offsets
				currentObjPos += (right * rowOffset) * xzScaleFactor.x;
			}
			
			//save current row offsets
			currentObjPos = startRow + (forw * (colOffset)) * xzScaleFactor.y;
		}

		//change shader variables
		renderObjects[0].renderer.sharedMaterial.SetFloat("_NearPlane", 
		Mathf.Round(global.nearClippingPlane / clippingPlaneDivision
		[lodInfo.getRenderDetail()]));
		renderObjects[0].renderer.sharedMaterial.SetFloat("_FarPlane", 
		Mathf.Round(global.farClippingPlane / clippingPlaneDivision
		[lodInfo.getRenderDetail()]));
		
		renderObjects[0].renderer.sharedMaterial.SetFloat("_AddGrassLength", 
		global.addGrassLength);
		
		//batch objects
		if(batchObjects)
		{
			// Batching has to run after all children are parented and their colors are set.
			StaticBatchingUtility.Combine(sampleGroup);
		}
	
		//return collider to original scale setting
		if(targetCollider != null) targetCollider.transform.localScale = scale;
	
		//test the time to instantiate all the created objects
		float endTime = Time.realtimeSinceStartup;
	}
	
	//change object vertex color
	private void changeVertexColor(GameObject newObj, Color lmColor)
	{
		Mesh aMesh = (newObj.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
		Vector3[] vertices = aMesh.vertices;
		Color[] colors = new Color[vertices.Length];
		
		// Every vertex gets the same color.
		for (int i = 0; i < vertices.Length; i++) colors[i] = new Color(lmColor.r, lmColor.g, lmColor.b, lmColor.a);
		
		aMesh.colors = colors;
	}
}
