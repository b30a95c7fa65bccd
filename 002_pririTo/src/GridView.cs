/*
 * Builds an NGUI list from a DataView. Each shown row becomes an element, either instantiated or
 * taken from a pool, and is parented into a grid object. Separators are inserted whenever a chosen
 * field's leading text changes, and a new grid starts after each one. Vertical layout is tracked
 * by a running offsetY that each separator, grid and filled line pushes down. Every spawned object
 * is recorded in elements under a key from addToElements, which setSelection and destroy later
 * use. Children whose names match DataView columns are filled from the row and handed to helper
 * components.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;
using pririTo;

public class GridView : MonoBehaviour {
		
	public bool createOnStart;
	public bool destroyOnDisable;
	/// <summary>
	/// When set, a separator is inserted each time this field's value, or its leading part, differs
	/// from the last separator's text.
	/// </summary>
	public string dbFieldNameForCharSeperation;
	/// <summary>
	/// Used as the Substring length when fullLenght is false; a field value shorter than this
	/// is used whole.
	/// </summary>
	public int charSeperationStringlenght = 1;
	/// <summary>
	/// True compares the whole field value instead of the first charSeperationStringlenght
	/// characters.
	/// </summary>
	public bool fullLenght;
	/// <summary>
	/// Column whose value keys each element in elements, so setSelection can find a row's object by
	/// that value.
	/// </summary>
	public string fieldNameForElementCallback;
	public string fieldNameForElementCallbackGroup;
	/// <summary>
	/// Skips every second counted row: the first is shown, the second skipped, the third shown, and
	/// so on.
	/// </summary>
	public bool killSecondLine;
	public GameObject noResult;
	public bool small22;
	/// <summary>
	/// When true, rows whose boolean "gridViewHide" column is true are skipped; the column must
	/// exist.
	/// </summary>
	public bool useGridViewHide;
	/// <summary>
	/// With this set, rows whose elementCounterExeptionField equals elementCounterExeptionValue do
	/// not advance the number written into _elementCounter.
	/// </summary>
	public bool elementCounterExeption;
	public string elementCounterExeptionField;
	public string elementCounterExeptionValue;
	/// <summary>
	/// When true, separators are stored by the row's full field value for broadcastMsgToSeperator.
	/// </summary>
	public bool collectSperator;
	/// <summary>
	/// If the finished content's height, |offsetY|, is below this, the drag panel is disabled
	/// because no scrolling is needed.
	/// </summary>
	public int killScrollUnderOffset;
	
	public UIDraggablePanel uiDragPanel;
	
	/// <summary>
	/// Separators and grids are parented here directly; destroy relies on this to tell them apart
	/// from pooled elements, which sit inside grids.
	/// </summary>
	public GameObject contentParent;
	public string gridPath;
	public string elementPath;
	public string seperatorPath;
	
	private DataView dV = new DataView();	
	/// <summary>
	/// Every separator, grid and element of the current build, keyed as addToElements decides.
	/// </summary>
	private Dictionary<string,spawnedElement> elements = new Dictionary<string, spawnedElement>();
	/// <summary>
	/// Maps a selection group to the _clickMarker object currently shown for it.
	/// </summary>
	private Dictionary<string,GameObject> lastSelection = new Dictionary<string, GameObject>();
	private Dictionary<string, GameObject> seperators = new Dictionary<string, GameObject>();
	
	#region element exeptions
	[System.Serializable]
	public class elementExeptionContent{
		public string content;
		public string resourcePathGrid;
		public string resourcePathElement;
		[HideInInspector]
		public GameObject gridElement;
		[HideInInspector]
		public GameObject element;
	}
	[System.Serializable]
	public class elementExeption{
		public bool use;
		public string field;
		
		public elementExeptionContent[] elementExeptionContents;
	}
	public elementExeption elementExeptions;
	private bool useExeptions;
	#endregion
	
	/// <summary>
	/// When set, elements come from this pool instead of being instantiated, and destroy hands them
	/// back.
	/// </summary>
	public GameObjectPool elementPool;
	
	private GameObject grid;
	private GameObject element;
	private GameObject seperator;
	
	private void OnDisable(){
		if(destroyOnDisable){
			destroy();
		}
	}
	
	/// <summary>
	/// Resources are loaded once; the path setters load again.
	/// </summary>
	private bool loadet;
	private void Awake(){
		DebugManager.Log(this, "Awake()");
		getElementsFromResource();
	}
	
	/// <summary>
	/// Loads the grid, element and separator prefabs, plus every exception's prefabs, and marks
	/// them loaded so later calls skip the work.
	/// </summary>
	private void getElementsFromResource(){
		
		if(!loadet){
			DebugManager.Log(this, "getElementsFromResource()");
			grid = Resources.Load(gridPath) as GameObject;
			element = Resources.Load(elementPath) as GameObject;
			seperator = Resources.Load(seperatorPath) as GameObject;
			
			if(elementExeptions.use){
				foreach (elementExeptionContent one in elementExeptions.elementExeptionContents)
				{
					one.gridElement = Resources.Load(one.resourcePathGrid) as GameObject;
					one.element = Resources.Load(one.resourcePathElement) as GameObject;
				}
			}
		}
		
		loadet = true;
	}
	
	/// <summary>
	/// Clearing the flag reloads every prefab at once, not only the changed one; already built
	/// objects keep their old prefab.
	/// </summary>
	public void setGridElementPath(string path){
		gridPath = path;
		loadet = false;
		getElementsFromResource();
	}
	
	public void setElementPath(string path){
		elementPath = path;
		loadet = false;
		getElementsFromResource();
	}
	
	public void setSeperatorPath(string path){
		seperatorPath = path;
		loadet = false;
		getElementsFromResource();
	}
	
	/// <summary>
	/// Clears the previous build if anything was spawned, then builds from the new view.
	/// </summary>
	public void setDataAndCreate(DataView dataView){
		DebugManager.Log(this, "setDataAndCreate() count: " + dataView.Count);
		
		if(!loadet){
			getElementsFromResource();
		}
		
		if(elements.Count != 0){
			destroy();
		}
		seperators.Clear();
		
		this.dV = dataView;
		create();
		
		
	}
	
	/// <summary>
	/// Only stores the view; nothing is built here.
	/// </summary>
	public void setData(DataView dataView){
		DebugManager.Log(this, "setData()");
		this.dV = dataView;
	}
	
	/// <summary>
	/// Walks the rows once, creating separators, grids and elements in order while tracking offsetY
	/// and line counts, then repositions the content.
	/// </summary>
	private void create(){
		lastSelection.Clear();
		if(uiDragPanel != null){
			uiDragPanel.enabled = true;
		}
		
		
		DebugManager.Log(this,"create()");
		
		if(noResult != null){noResult.SetActive(false);}
		
		if(dV.Count != 0){
			// testChar holds the last separator text; because it starts as "none", the first row
			// normally opens a separator.
			string testChar = "none";
			string charSepString = "none1";
			float offsetY = 0f;
			GameObject currentParentObject = null;
			
			int countTotal = 0;
			int countCurrentLine = 0;
			int countTotalLines = 0;
			int countAllGridElements = 0;
			
			// Each thumbnail loader gets a start delay 0.05 larger than the previous one: 0.1,
			// 0.15, 0.2 and so on.
			float loadDelay = 0.1f;
			
			int elementCounter = 0;
			
			int secondLineCounter = 0;
			
			foreach (DataRowView r in dV)
			{							
			if(useGridViewHide){	
				if((bool)r["gridViewHide"]){
					continue;			
				}
			}
				
				#region kill second line
				if(secondLineCounter == 1 && killSecondLine){
					secondLineCounter = 0;
					continue;
				}else{
					secondLineCounter++;
				}
				#endregion
				
				countTotalLines++;
				
				#region charSep stuff
				if(dbFieldNameForCharSeperation.notNullOrEmpty()){
					if(fullLenght){
						charSepString = r[dbFieldNameForCharSeperation].ToString();
					}else{
						// With length 1, "Apple" gives "A"; a value shorter than the length is
						// used whole.
						charSepString = r[dbFieldNameForCharSeperation].ToString().Substring(0, Mathf.Min(charSeperationStringlenght, r[dbFieldNameForCharSeperation].ToString().Length));
					}
					
					if(charSepString != testChar){
						testChar = charSepString;
						GameObject newSeperator = Instantiate(seperator) as GameObject;
						newSeperator.transform.parent = contentParent.transform;
						// The separator sits at its prefab's x and the current offsetY; offsetY
						// then drops by the prefab's y, so with y 40 the next object starts 40
						// lower.
						newSeperator.transform.localPosition = new Vector3(newSeperator.GetComponent<ExtendedTransformationInfo>().getPosition().x,offsetY,0f);
						offsetY -= newSeperator.GetComponent<ExtendedTransformationInfo>().getPosition().y;
						newSeperator.GetComponentInChildren<UILabel>().text = testChar;
						
						
						
						countAllGridElements++;
						
						addToElements(r,countAllGridElements,newSeperator,false);
						
						
						// Forces the next element to open a fresh grid below this separator.
						currentParentObject = null;
						
						if(collectSperator){
							// Keyed by the full value, not the shortened text; Dictionary.Add
							// throws if the same value opens a second separator.
							seperators.Add(r[dbFieldNameForCharSeperation].ToString(),newSeperator);
						}
					}
					
				}
				#endregion
				
				// A grid is created only for the first row or after a separator; every other
				// element joins the current grid.
				if(currentParentObject==null){
					GameObject newGrid = null;
					
					if(elementExeptions.use){
						foreach (elementExeptionContent one in elementExeptions.elementExeptionContents)
						{
							if(one.content == r[elementExeptions.field].ToString()){
								newGrid = Instantiate(one.gridElement) as GameObject;
								break;
							}
						}
					}else{
						newGrid = Instantiate(grid) as GameObject;
					}
					
					
					newGrid.transform.parent = contentParent.transform;
					newGrid.transform.localPosition = new Vector3(newGrid.GetComponent<ExtendedTransformationInfo>().getPosition().x,offsetY,0f);
					offsetY -= newGrid.GetComponent<ExtendedTransformationInfo>().getPosition().y;
					
					currentParentObject = newGrid;
					
					countAllGridElements++;
					
					addToElements(r,countAllGridElements,newGrid,false);
					countCurrentLine = 0;
				}

				
				GameObject newElement = null;
				
				if(elementPool == null){
					if(elementExeptions.use){
						foreach (elementExeptionContent one in elementExeptions.elementExeptionContents)
						{
							if(one.content == r[elementExeptions.field].ToString()){
								newElement = Instantiate(one.element) as GameObject;
								break;
							}
						}
					}else{
						newElement = Instantiate(element) as GameObject;
					}
				}else{
					// Pooled objects come back inactive from destroy, so they are switched on
					// here.
					newElement = elementPool.getNextObject();
					newElement.SetActive(true);
				}
				
				newElement.transform.parent = currentParentObject.transform;
				newElement.transform.localPosition = Vector3.zero;
				// Names are the zero-based index among shown elements, excluding separators and
				// grids.
				newElement.name = countTotal.ToString();
				countTotal++;
				countAllGridElements++;
				addToElements(r,countAllGridElements,newElement,true);
				
				if(elementCounterExeption){
					if((r[elementCounterExeptionField].ToString() != elementCounterExeptionValue))
					elementCounter++;
					
				}else{
					elementCounter++;
				}
				
				// Iterates only the element's direct children.
				foreach (Transform one in newElement.transform)
				{
					// Markers start hidden; setSelection shows them.
					if((one.gameObject.name) == "_clickMarker"){
						one.gameObject.SetActive(false);
					}
					
					if((one.gameObject.name) == "_elementCounter"){
						one.gameObject.GetComponent<UILabel>().text = elementCounter.ToString();
					}
					
					// Only children named after a column are bound; each attached helper component
					// receives the whole row.
					if(dV.Table.Columns.Contains(one.name)){	
						
						UILabel uiLabel = one.GetComponent<UILabel>();
						if(uiLabel != null){
							DataGridFieldSelector dataGridFieldSelector = one.GetComponent<DataGridFieldSelector>();
							if(dataGridFieldSelector != null){
								// Text is the concatenation of prefix, value and suffix for each
								// entry; for example, "x", 5 and "" give "x5".
								DataGridFieldSelector.fieldSelector[] fieldSelections = dataGridFieldSelector.fieldSelection;
								string outputF = string.Empty;
								foreach (DataGridFieldSelector.fieldSelector one2 in fieldSelections)
								{
									outputF += one2.prefix;
									outputF += r[one2.dbField];
									outputF += one2.suffix;
								}
								uiLabel.text = outputF;
							}else{
								uiLabel.text = r[one.name].ToString();
							}
						}
						
						cButton cB1 = one.GetComponent<cButton>();
						if(cB1 != null){
							cB1.setHostObject(r[one.name]);
						}
						
						LoadDummy lD1 = one.GetComponent<LoadDummy>();
						if(lD1 != null){
							lD1.buildString(r,loadDelay);
							loadDelay += 0.05f;
							if(small22 && (int.Parse(r["prod_id"].ToString()) == 22)){
								lD1.scaleLongerThanHigh = 0.11f;
							}
						}
						
						LoadThumb lT1 = one.GetComponent<LoadThumb>();
						if(lT1 != null){
							lT1.buildString(r,loadDelay);
							loadDelay += 0.05f;
							
						}
						
						DataGridBoolFieldLangManager dGBFLM1 = one.GetComponent<DataGridBoolFieldLangManager>();
						if(dGBFLM1 != null){
							dGBFLM1.setData(r);
						}
						
						OnDataViewFieldValue oDVFV1 = one.GetComponent<OnDataViewFieldValue>();
						if(oDVFV1 != null){
							oDVFV1.setData(r);
						}
						
						BuildHostObjectFromDataRowView bHOFDRV1 = one.GetComponent<BuildHostObjectFromDataRowView>();
						if(bHOFDRV1 != null){
							bHOFDRV1.buildString(r,null);
						}
						
						pririTo.GridViewFbUserPic gVFbUP = one.GetComponent<pririTo.GridViewFbUserPic>();
						if(gVFbUP != null){
						  gVFbUP.setUserPic(r["uid"].ToString());
						}	
						
						DataGridValuePlusLangmanager dGVPLM1 = one.GetComponent<DataGridValuePlusLangmanager>();
						if(dGVPLM1 != null){
						  dGVPLM1.set(r);
						}
						
						GridViewDeactButtonRequestTimer gVDBRT1 = one.GetComponent<GridViewDeactButtonRequestTimer>();
						// Needs a "uid" column; "isMe" is optional and selects the two-argument
						// overload.
						if(gVDBRT1 != null && dV.Table.Columns.Contains("uid")){
						  if(dV.Table.Columns.Contains("isMe")){
							gVDBRT1.set(r["uid"].ToString(),System.Convert.ToBoolean(r["isMe"]));
						  }else{
							  gVDBRT1.set(r["uid"].ToString());
						  }
						}
					}
				}
				
				// When the count passes maxPerLine, the line wraps and offsetY moves down one
				// cellHeight. With maxPerLine 3, adding the fourth element resets the count to 1
				// and adds one row height.
				countCurrentLine++;
				if(countCurrentLine > currentParentObject.GetComponent<UIGrid>().maxPerLine){
					countCurrentLine = 1;
					offsetY -= currentParentObject.GetComponent<UIGrid>().cellHeight;
				}
			}
			
			//destroy uiDrag panel
			UIPanel[] allPanels = contentParent.GetComponentsInChildren<UIPanel>();
			if(allPanels != null){
				foreach (UIPanel one in allPanels)
				{
					Destroy(one);
				}
			}
		
			// UIGrid and other receivers lay out their children after all objects exist.
			contentParent.BroadcastMessage("Reposition",SendMessageOptions.DontRequireReceiver);
			
			if(uiDragPanel != null && Mathf.Abs(offsetY) < killScrollUnderOffset){
				uiDragPanel.enabled = false;
			}
			
		}else{
			DebugManager.Log(this,"DataView is Empty");
			if(noResult != null){noResult.SetActive(true);}
		}
	}
	
	/// <summary>
	/// Spawned object plus the group value taken from fieldNameForElementCallbackGroup.
	/// </summary>
	private struct spawnedElement{
		public GameObject gO;
		public string group;
	}
	
	/// <summary>
	/// Key rules: with a callback field, an element with id 7 gets "7", or "id_&lt;count&gt;" if
	/// "7" is already used. A grid or separator for the same row gets "7_&lt;count&gt;". Without a
	/// callback field, every key is "id_&lt;count&gt;". Because count is countAllGridElements,
	/// which rises before every call, these keys stay distinct within one build.
	/// </summary>
	private void addToElements(DataRowView r, int count, GameObject obj, bool element){
		if(fieldNameForElementCallback.notNullOrEmpty()){
			if(element){
				if(!elements.ContainsKey(r[fieldNameForElementCallback].ToString())){
					elements.Add(r[fieldNameForElementCallback].ToString(),makeSpawnedElement(obj,r));
				}else{
					elements.Add("id_" + count.ToString(),makeSpawnedElement(obj,r));
				}
			}else{
				elements.Add(r[fieldNameForElementCallback].ToString() + "_" + count,makeSpawnedElement(obj,r));
			}			
		}else{
			elements.Add("id_"+count.ToString(),makeSpawnedElement(obj,r));
		}
	}
	
	private spawnedElement makeSpawnedElement(GameObject obj, DataRowView r){
		spawnedElement sE = new spawnedElement();
		sE.gO = obj;
		// Rows without the group column get an empty group.
		if(dV.Table.Columns.Contains(fieldNameForElementCallbackGroup)){
			sE.group = r[fieldNameForElementCallbackGroup].ToString();
		}else{
			sE.group = string.Empty;
		}
		
		return sE;
	}
	
	public void setSelection(string key){
		setSelection(key,"NONE");
	}
	
	/// <summary>
	/// Shows the _clickMarker child of the object under key; unknown keys do nothing. With a named
	/// group, the marker previously recorded for that group is hidden and replaced, while other
	/// groups stay visible. With "NONE", the previous "NONE" marker is hidden and all recorded
	/// selections are forgotten, though their markers stay as they are.
	/// </summary>
	public void setSelection(string key, string group){
		
		DebugManager.Log(this,"setSelectionWithGroup: key: " + key + " group: "+group);
		
		if(elements.Count != 0){
			if(elements.ContainsKey(key)){
				GameObject go;
				
				spawnedElement sE = elements[key];
				
				go = sE.gO;
				
				
				
				foreach (Transform one in go.transform)
				{
					if((one.gameObject.name) == "_clickMarker"){
						if(group != "NONE"){
							
							if(lastSelection.ContainsKey(group)){
								lastSelection[group].SetActive(false);
								lastSelection.Remove(group);
								one.gameObject.SetActive(true);
							}else{
								one.gameObject.SetActive(true);
							}
							
						}else{
							if(lastSelection.ContainsKey("NONE")){
								lastSelection["NONE"].SetActive(false);
							}
							lastSelection.Clear();
							one.gameObject.SetActive(true);
						}
						
						lastSelection.Add(group, one.gameObject);
					}
				}
			}
		}
	}

	/// <summary>
	/// Counts every spawned entry, separators and grids included, not just rows.
	/// </summary>
	public int getListLenght(){
		return elements.Count;
	}
	
	/// <summary>
	/// Hides and forgets the marker recorded for the group; an unknown group does nothing.
	/// </summary>
	public void deSelectGroup(string group){
		if(lastSelection.ContainsKey(group)){
			lastSelection[group].SetActive(false);
			lastSelection.Remove(group);
		}
	}
	
	/// <summary>
	/// Clears everything recorded in elements and seperators, restores the no-result and drag-panel
	/// state, and lets Unity unload assets nothing references any more.
	/// </summary>
	public void destroy(){
		foreach (spawnedElement one in elements.Values)
		{
			// Pooled elements (those inside a grid) go back to the pool, which hands them out again.
			if(elementPool != null && one.gO != null && one.gO.transform.parent != contentParent.transform){
				one.gO.SetActive(false);
				one.gO.transform.parent = elementPool.transform;
			}else if(one.gO != null){
				Destroy(one.gO);	
			}
		}
		
		elements.Clear();
		seperators.Clear();
		
		if(noResult != null){noResult.SetActive(false);}
		if(uiDragPanel != null){uiDragPanel.enabled = true;}
		
		Resources.UnloadUnusedAssets();
	}
	
	public void broadcastMsgToSeperator(string name, string msg){
		broadcastMsgToSeperator(name,msg,null);
	}
	
	/// <summary>
	/// The name must be the full field value used when separators were collected. With
	/// RequireReceiver, Unity logs an error if no component handles msg; a null passObj sends msg
	/// without an argument.
	/// </summary>
	public void broadcastMsgToSeperator(string name, string msg, object passObj){
		if(seperators.ContainsKey(name)){
			if(passObj != null){
				seperators[name].BroadcastMessage(msg,passObj,SendMessageOptions.RequireReceiver);
			}else{
				seperators[name].BroadcastMessage(msg,SendMessageOptions.RequireReceiver);
			}
		}
	}
}
