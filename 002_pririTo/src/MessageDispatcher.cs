/*
 * Sends Unity messages that are set up in the Inspector as named actions. Each action holds
 * entries that name a target, a method and at most one argument. Awake resolves every entry's
 * target and reflection source once, writes them back into the MessageData, and registers each
 * action by name in mList. The dispatch methods then look up actions in mList and deliver each
 * entry with SendMessage, BroadcastMessage or SendMessageUpwards. Because resolved targets and
 * passed objects are stored on the shared MessageData instances, a change made by one call remains
 * for every later dispatch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using pririTo;

public class MessageDispatcher : MonoBehaviour, IExecuteable1
{
    [System.Serializable]
    public class MessageData
    {
        //	function name
        public string functionName;
        //	type
        public mType messageType;
        //	receiver object
        public GameObject target;
        /// <summary>
        /// When set, the tag lookup is skipped in Awake and repeated on every dispatch instead, so
        /// the target can be an object that appears later.
        /// </summary>
        public bool searchByTagOnClick = false;
        //	target by TagName
        public string targetByTagName;
        public string targetFromObjectManager;
        //	target by object type
        public CustomDataType.ObjectType targetByObjectType;
        //	parameters
        public bool passBool;
        /// <summary>
        /// Several pass flags may be set at once. Only the first in the order bool, int, float,
        /// string, object, host object, data, reflection is sent.
        /// </summary>
        public bool boolValue;

        public bool passInt;
        public int intValue;

        public bool passFloat;
        public float floatValue;

        public bool passString;
        public string stringValue;

        public bool passObject;
        public object objectValue;

        public bool passHostObject;

        public bool passData;
        public forwardFuncDef data;

        public bool passValueByReflection;
        public CustomDataType.ObjectType sourceByObjectType;
        public string sourceVariable;
        [HideInInspector]
        public object sourceObject;
    }

    [System.Serializable]
    public class MessageAction
    {
        public MessageDispatcher.MessageData[] mData;
        public string actionName = "action";
    }

    public bool dispatchMessageOnAwake;
    //	host object
    private object hostObject;
    //	custom data objects
    public MessageAction[] mAction;
    /// <summary>
    /// Keyed by actionName and filled in Awake; two actions with the same name make the second Add
    /// throw.
    /// </summary>
    public Dictionary<string, MessageAction> mList = new Dictionary<string, MessageAction>();

    //	message types
    public enum mType
    {
        SEND,
        BROADCAST,
        SENDUP
    }

    protected virtual void Awake()
    {
        DiagnosticManager.AwakeBegin(this);
        // An explicitly assigned target wins. Otherwise the order is object type, tag (unless
        // deferred), Object Manager name, and finally this GameObject.
        hostObject = gameObject;

        foreach (MessageAction rAction in mAction)
        {
            foreach (MessageDispatcher.MessageData rData in rAction.mData)
            {
                // load the target object
                if (rData.target == null)
                {
                    // take objectManagers
                    if (rData.targetByObjectType != CustomDataType.ObjectType.None)
                    {
                        // The enum member's name is used as a type name in any case, in the global
                        // or the pririTo namespace. This requires enum values 0, 1, 2… without gaps.
                        string[] typeArray = Enum.GetNames(typeof(CustomDataType.ObjectType));
                        string typeString = typeArray[(int)rData.targetByObjectType];
                        // The lookup ignores case and returns null instead of throwing, trying the
                        // bare name first and then the pririTo-qualified name.
                        Type type = Type.GetType(typeString, false, true) ?? Type.GetType("pririTo." + typeString, false, true);

                        // An existing scene instance is preferred; only if none is found is
                        // hlpManager.gObject.initializeManager used.
                        var mb = FindObjectOfType(type) as MonoBehaviour;
                        if (mb != null)
                            rData.target = mb.gameObject;

                        if (rData.target == null)
                            rData.target = hlpManager.gObject.initializeManager(type);

                    }
                    // take object from scene by tag name
                    else if (rData.targetByTagName.notNullOrEmpty() && !rData.searchByTagOnClick)
                    {
                        rData.target = GameObject.FindGameObjectWithTag(rData.targetByTagName);
                        if (rData.target == null)
                            Debug.LogError("Object by tag name '" + rData.targetByTagName + "' not found!", gameObject);
                    }
                    // take object from objectManager
                    else if (rData.targetFromObjectManager.notNullOrEmpty())
                    {
                        rData.target = ObjectManager.getGameObject(rData.targetFromObjectManager);
                        if (rData.target == null)
                            Debug.LogError("Object '" + rData.targetFromObjectManager + "' not found in Object Manager!");
                    }
                    else
                        rData.target = gameObject;
                }
                // load the source object
                if (rData.passValueByReflection)
                {
                    string[] typeArray = Enum.GetNames(typeof(CustomDataType.ObjectType));
                    string typeString = typeArray[(int)rData.sourceByObjectType];
                    Type type = Type.GetType(typeString, false, true) ?? Type.GetType("pririTo." + typeString, false, true);

                    // As with targets, an existing scene object is used before hlpManager creates
                    // one, and the script itself is kept, not its GameObject.
                    object obj = FindObjectOfType(type);
                    if (obj == null)
                        obj = hlpManager.gObject.initializeManagerAndGetScript(type);
                    rData.sourceObject = obj;
                }
            }
            mList.Add(rAction.actionName, rAction);
        }
        // Runs after every action is registered, so the dispatch reaches all of them.
        if (dispatchMessageOnAwake)
            dispatchMessage();
        DiagnosticManager.AwakeEnd(this);
    }

    void Reset()
    {
        // Unity calls Reset when the component is added or reset in the editor. It gives one
        // action named "action" with a single entry slot.
        mAction = new MessageAction[1];
        mAction[0] = new MessageAction();
        mAction[0].actionName = "action";
        mAction[0].mData = new MessageData[1];
    }

    //	sets the host object
    public void setHostObject(object obj)
    {
        hostObject = obj;
    }

    #region IExecuteable1 Members
    // each action will be dispatched!
    public void Execute()
    {
        dispatchMessage();
    }

    #endregion

    // dispatch message with object
    public void dispatchMessage(object obj)
    {
        // set objectValue to obj parameter on all object
        // this ensures that every action gets the parameter obj
        foreach (MessageAction rAction in mList.Values)
        {
            foreach (MessageDispatcher.MessageData rData in rAction.mData)
            {
                // The flag and value stay set after this call, so later plain dispatches still
                // pass obj. Entries whose bool, int, float or string flag is set keep sending that
                // value instead.
                rData.passObject = true;
                rData.objectValue = obj;
            }
        }
        dispatchMessage();
    }

    // dispatch message to every action in list
    public void dispatchMessage()
    {
        // Dictionary order is not guaranteed, so actions may be sent in any order.
        foreach (string rString in mList.Keys)
        {
            dispatchMessage(rString);
        }
    }

    // dispatch message for externals
    public void dispatchMessage(forwardFuncDef data)
    {
        // Only the first string parameter is used, as the action name.
        string action = data.paramString[0];
        dispatchMessage(action);
    }

    public void dispatchMessage(string actionName)
    {
        // check if parameter in list
        if (actionName.notNullOrEmpty())
        {
            // A null or empty name returns silently, while an unknown name logs an error and sends
            // nothing.
            if (!mList.ContainsKey(actionName))
            { Debug.LogError("Action name for MessageDispatcher not found!"); return; }
        }
        else
            return;


        MessageDispatcher.MessageData[] muData = mList[actionName].mData;
        foreach (MessageDispatcher.MessageData rData in muData)
        {
            // load receiver object if search by tag is true
            //
            // this allows us to load the player afte all objects
            // are loaded. (to protect from nonloaded player)
            if (rData.searchByTagOnClick)
            {
                rData.target = GameObject.FindGameObjectWithTag(rData.targetByTagName);
                // A failed lookup skips only this entry; the rest of the action is still sent.
                if (rData.target == null)
                {
                    Debug.LogError("Object by tag name '" + rData.targetByTagName + "' not found!");
                    continue;
                }
            }

            // Entries whose Awake lookup by tag or Object Manager name failed stay null and are
            // skipped here.
            if (rData.target == null)
                continue;

            switch (rData.messageType)
            {
                case mType.SEND:
                    sendMessage(rData);
                    break;
                case mType.BROADCAST:
                    broadcastMessage(rData);
                    break;
                case mType.SENDUP:
                    sendMessageUpwards(rData);
                    break;
            }
        }
    }

    // sendMessage to Object
    private void sendMessage(MessageDispatcher.MessageData mD)
    {
        // Unity's default SendMessage option logs an error when no component on the target has the
        // method.
        if (mD.passBool)
            mD.target.SendMessage(mD.functionName, mD.boolValue);
        else if (mD.passInt)
            mD.target.SendMessage(mD.functionName, mD.intValue);
        else if (mD.passFloat)
            mD.target.SendMessage(mD.functionName, mD.floatValue);
        else if (mD.passString)
            mD.target.SendMessage(mD.functionName, mD.stringValue);
        else if (mD.passObject)
            mD.target.SendMessage(mD.functionName, mD.objectValue);
        else if (mD.passHostObject)
            mD.target.SendMessage(mD.functionName, hostObject);
        else if (mD.passData)
            mD.target.SendMessage(mD.functionName, mD.data);
        else if (mD.passValueByReflection)
            mD.target.SendMessage(mD.functionName, hlpManager.serialization.getValueByReflection(mD.sourceObject, mD.sourceVariable));
        else // no params
            mD.target.SendMessage(mD.functionName);
    }


    // Broadcast to Object
    private void broadcastMessage(MessageDispatcher.MessageData mD)
    {
        // Delivers to the target and every child in its hierarchy.
        if (mD.passBool)
            mD.target.BroadcastMessage(mD.functionName, mD.boolValue);
        else if (mD.passInt)
            mD.target.BroadcastMessage(mD.functionName, mD.intValue);
        else if (mD.passFloat)
            mD.target.BroadcastMessage(mD.functionName, mD.floatValue);
        else if (mD.passString)
            mD.target.BroadcastMessage(mD.functionName, mD.stringValue);
        else if (mD.passObject)
            mD.target.BroadcastMessage(mD.functionName, mD.objectValue);
        else if (mD.passHostObject)
            mD.target.BroadcastMessage(mD.functionName, hostObject);
        else if (mD.passData)
            mD.target.BroadcastMessage(mD.functionName, mD.data);
        else if (mD.passValueByReflection)
            mD.target.BroadcastMessage(mD.functionName, hlpManager.serialization.getValueByReflection(mD.sourceObject, mD.sourceVariable));
        else // no params
            mD.target.BroadcastMessage(mD.functionName);
    }

    // SendMessage to Object
    private void sendMessageUpwards(MessageDispatcher.MessageData mD)
    {
        // Delivers to the target and each of its ancestors.
        if (mD.passBool)
            mD.target.SendMessageUpwards(mD.functionName, mD.boolValue);
        else if (mD.passInt)
            mD.target.SendMessageUpwards(mD.functionName, mD.intValue);
        else if (mD.passFloat)
            mD.target.SendMessageUpwards(mD.functionName, mD.floatValue);
        else if (mD.passString)
            mD.target.SendMessageUpwards(mD.functionName, mD.stringValue);
        else if (mD.passObject)
            mD.target.SendMessageUpwards(mD.functionName, mD.objectValue);
        else if (mD.passHostObject)
            mD.target.SendMessageUpwards(mD.functionName, hostObject);
        else if (mD.passData)
            mD.target.SendMessageUpwards(mD.functionName, mD.data);
        else if (mD.passValueByReflection)
            mD.target.SendMessageUpwards(mD.functionName, hlpManager.serialization.getValueByReflection(mD.sourceObject, mD.sourceVariable));
        else // no params
            mD.target.SendMessageUpwards(mD.functionName);
    }


}
