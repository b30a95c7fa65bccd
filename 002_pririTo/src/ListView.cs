using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using pririTo;

/// <summary>
/// class to create lists of objects,
/// serialize each GUI-element
/// </summary>
public class ListView : MonoBehaviour, IView
{
    public Transform firstChild;						// first child in the hierarchie to enable or disable the object
    public GameObject guiWidget;						// widget which will hold the object of this list

    public bool useIntegerId;							// object element's idField will be chosen automatically
    public bool useStaticElements;						// able to use a static list of elements
    public GameObject[] staticViewElements;				// list of static elements

    public Transform parentObject;						// parent object for gui elements
    public Vector3 startPos;							// start position for first element
    public Vector3 addStartPos;							// start position of an newly added element
    public Vector3 offsetVec;							// offset vector for new element position
    public string[] broadcastDestroyMessageToElements;	// the method to destroy an element in the widget

    public DataAdapter dataAdapter;						// dataAdapter to provide the list of objects
    public string getDataAdapterFromObjectManager;		// alternative: If the DataAdapter is created in the object Manager the key can be declared

    public float tweenDuration = 0.35f;					// duration of the position tween
    public float posUpdatePause = 0.3f;


    protected Dictionary<string, ViewElement> elements = new Dictionary<string, ViewElement>();		// holds all elements of this list
    protected LinkedList<ViewElement> elementsOrder = new LinkedList<ViewElement>();				// holds pointers to the elements which are ordered in the displayed order
    private Vector3 instPos;							// position of the last element
    private string idName = "id";						// name to identify elements

    void Awake()
    {
        if(getDataAdapterFromObjectManager.notNullOrEmpty()){
            dataAdapter = ObjectManager.getGameObject(getDataAdapterFromObjectManager).GetComponent<DataAdapter>();
        }
    }

    void OnEnable()
    {
        if (dataAdapter != null)
        {
            dataAdapter.OnDataUpdate += DataUpdated;
        }
    }

    void OnDisable()
    {
        if (dataAdapter != null)
        {
            dataAdapter.OnDataUpdate -= DataUpdated;
        }
    }

    void Start()
    {
        DiagnosticManager.StartBegin(this);
        Init();
        DiagnosticManager.StartEnd(this);
    }

    protected virtual void Init()
    {
        if (firstChild == null)
        {
            firstChild = this.gameObject.transform.FindChild("Camera");
        }

        if (useStaticElements)
        {
            Create(staticViewElements);
        }
    }

    protected virtual void DataUpdated()
    {
        Create(dataAdapter.GetObjectArray());
    }

    public void hide()
    {
        if (firstChild != null)
        {
            firstChild.gameObject.SetActive(false);
        }
    }

    public void show()
    {
        if (firstChild != null)
        {
            firstChild.gameObject.SetActive(true);
        }
    }

    public void setIdName(string idName)
    {
        this.idName = idName;
    }

    public bool elementsAvailable()
    {
        if (elements.Count > 0)
        {
            return true;
        }
        return false;
    }

    public static ListView createListView(string listType)
    {
        GameObject prefab = Resources.Load("GUI/" + listType) as GameObject;
        GameObject inst = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        return inst.GetComponent<ListView>();
    }

    public void destroyListAfter(float time)
    {
        if (time != 0)
        {
            StartCoroutine(destroyAfter(time));
        }
    }



    /// <summary>
    /// creates the guiWidgets and serialize them
    /// </summary>
    public virtual void Create(object[] objects)
    {
        // The old widgets are destroyed and both collections emptied before rebuilding, so calling
        // Create again replaces the list rather than appending to it.
        removeAllElementsImmediate();
        elements.Clear();
        elementsOrder.Clear();

        // Elements are placed at startPos, then startPos + offsetVec, and so on; for example, with
        // startPos (0,0,0) and offsetVec (0,-100,0), the third element lands at (0,-200,0).
        instPos = startPos;

        for (int i = 0; i < objects.Length; i++)
        {
            createElement(i, instPos, objects[i]);

            instPos = instPos + offsetVec;
        }

        updateContent();
    }

    public void addElement(object obj)
    {
        // The element count at the time of the call becomes the integer id and the static prefab
        // index; with integer ids it is moved past any id that is already taken.
        int id = elements.Count;
        while (useIntegerId && !useStaticElements && elements.ContainsKey(id.ToString()))
        {
            id++;
        }
        createElement(id, addStartPos, obj);
        updateContent();
    }

    /// <summary>
    /// instantiate a gui element displayed in the list (take care of destroying the panel attached to gui-widget, since it would clip it away)
    /// and add it to the elements-list
    /// </summary>
    private ViewElement createElement(int i, Vector3 pos, object content)
    {
        GameObject obj;
        if (useStaticElements)
        {
            // Instantiate uses instPos rather than pos, but localPosition is set from pos below,
            // so the final position comes from pos.
            obj = Instantiate(staticViewElements[i], instPos, Quaternion.identity) as GameObject;
        }
        else
        {
            obj = Instantiate(guiWidget, instPos, Quaternion.identity) as GameObject;
        }

        // A panel left on the widget would clip it away inside the list, so it is removed here.
        UIPanel panel = obj.GetComponent<UIPanel>();
        if (panel != null)
        {
            Destroy(panel);
        }

        // Parenting happens before scale and position are set, so both values end up local to
        // parentObject.
        obj.transform.parent = parentObject;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = pos;

        ViewElement v = new ViewElement();
        v.widget = obj;
        v.content = content;
        string idTemp;
        if (useStaticElements || useIntegerId)
        {
            idTemp = i.ToString();
        }
        else
        {
            idTemp = SerializeManager.getStringFieldValue(idName, content);
        }
        v.id = idTemp;
        // When an id is already present, the new widget is still created and returned but is not
        // tracked, so the list will never move, serialize or destroy it.
        if (!elements.ContainsKey(idTemp))
        {
            elements.Add(idTemp, v);
            elementsOrder.AddLast(v);
        }

        return v;
    }

    public void removeElement(string id)
    {
        // The widget fades itself out and destroys itself, and the entry is removed from the
        // collections straight away, so it no longer counts in Count or in the layout.
        elements[id].widget.SendMessage("fOutAndDestroy");
        elementsOrder.Remove(elements[id]);
        elements.Remove(id);

        updateList();
    }

    public void removeAllElements()
    {
        foreach (ViewElement obj in elements.Values)
        {
            if (obj != null)
            {
                obj.widget.SendMessage("fOutAndDestroy");
            }
        }
        elements.Clear();
        elementsOrder.Clear();

        updateList();
    }

    public void removeAllElementsImmediate()
    {
        foreach (ViewElement obj in elements.Values)
        {
            if (obj != null)
            {
                Destroy(obj.widget);
            }
        }
        elements.Clear();
        elementsOrder.Clear();

        updateList();
    }

    public void hideAllElements()
    {
        foreach (ViewElement obj in elements.Values)
        {
            if (obj != null)
            {
                obj.widget.SetActive(false);
            }
        }
    }

    public void showElement(int id)
    {
        showElement(id.ToString());
    }

    /// <summary>
    /// activate or show element from list
    /// </summary>
    public void showElement(string id)
    {
        if (elements.ContainsKey(id))
        {
            elements[id].widget.SetActive(true);
        }
    }

    public void updateContent()
    {
        serializeElements();
        viewScroller.scrollerData data = new viewScroller.scrollerData();
        data.elementCount = elements.Count;
        // Only the vertical component of the offset reaches the scroller as the element size, so
        // lists laid out horizontally report a height of zero.
        data.elementSize.y = Mathf.Abs(offsetVec.y);
        // DontRequireReceiver means a list with no scroller below it is updated silently.
        gameObject.BroadcastMessage("setScrollData", data, SendMessageOptions.DontRequireReceiver);
        Singleton<langManager>.instance.swapFonts();
    }

    public void addContent(string id, object content)
    {
        Debug.Log("ListView: addContent id: " + id);
        if (elements.ContainsKey(id))
        {
            Debug.Log("ListView: addContent serializeObjects");
            elements[id].widget.SendMessage("serializeGUI", content, SendMessageOptions.DontRequireReceiver);
        }
        Debug.Log("addContent - end");
    }

    // serialize each gui element
    public void serializeElements()
    {
        foreach (ViewElement obj in elements.Values)
        {
            // serializeGUI goes out first, so the widget already holds its content by the time
            // UpdateGUI delivers its id.
            obj.widget.SendMessage("serializeGUI", obj.content, SendMessageOptions.DontRequireReceiver);
            obj.widget.SendMessage("UpdateGUI", obj.id, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void broadcastMessageToElement(string id, string functionName)
    {
        Debug.Log("broadcastMessageToElement: " + id);
        if (elements.ContainsKey(id))
        {
            elements[id].widget.BroadcastMessage(functionName);
        }
    }

    /// <summary>
    /// This rotates the display order so the first element becomes the last; the moved element is
    /// flagged so the slider animates it around the loop instead of tweening it across the whole
    /// list.
    /// </summary>
    public void ShiftElementOrderForward()
    {
        // An empty list makes First null, and the next line then throws.
        LinkedListNode<ViewElement> first = elementsOrder.First;
        elementsOrder.AddLast(first.Value);
        elementsOrder.RemoveFirst();
        first.Value.positionLoop = true;
    }

    public void ShiftElementOrderBackward()
    {
        LinkedListNode<ViewElement> last = elementsOrder.Last;
        elementsOrder.AddFirst(last.Value);
        elementsOrder.RemoveLast();
        last.Value.positionLoop = true;
    }

    public void updatePosition()
    {
        int i = 0;
        foreach (ViewElement vE in elementsOrder)
        {
            if (vE.widget == null)
            {
                continue;
            }
            // Layout uses the order in elementsOrder, not the insertion order, so after shifting,
            // the front element sits at startPos.
            vE.targetPosition = startPos + offsetVec * i;
            TweenPosition tp = TweenPosition.Begin(vE.widget, tweenDuration, vE.targetPosition);
            tp.method = UITweener.Method.EaseInOut;
            i++;
        }
    }

    IEnumerator destroyAfter(float time)
    {
        yield return new WaitForSeconds(time);
        removeAllElements();
        // The extra second lets the fOutAndDestroy fades finish before the list object itself is
        // destroyed.
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }

    public void destroyList()
    {
        removeAllElementsImmediate();
        Destroy(gameObject);
    }

    /// <summary>
    /// This rebuilds both collections from only the non-null entries, which resets the display
    /// order to dictionary enumeration order.
    /// </summary>
    private void updateList()
    {
        Dictionary<string, ViewElement> elemTmp = new Dictionary<string, ViewElement>();
        elementsOrder.Clear();
        foreach (KeyValuePair<string, ViewElement> v in elements)
        {
            if (v.Value != null)
            {
                elemTmp.Add(v.Key, v.Value);
                elementsOrder.AddLast(v.Value);
            }
        }
        elements.Clear();
        elements = elemTmp;
    }
}
