using UnityEngine;



// sends a message if some tag colldides with this trigger

public class TriggerManager : MessageDispatcher
{
	/// <summary>
	/// "all" matches any collider. The trigger also fires whenever this object's own tag equals the
	/// value.
	/// </summary>
	public string triggerOnlyByTag;
	public bool sendSelf;
	public bool sendCollider;
	public bool disableTriggerOnEnter;
    public bool destroyGameObjectOnEnter;
    public bool disableColliderOnEnter;
    public bool destroyColliderOnEnter;

    public bool destroyOtherColliderOnEnter;
    public bool disableOtherColliderOnEnter;

	public bool triggerActive = true;

	void OnTriggerEnter(Collider colObject)
	{
		if(triggerActive)
		{
            // Each enter is checked while triggerActive is set; clearing it ignores later enters
            // until it is set again.
            if (colObject.tag == triggerOnlyByTag || triggerOnlyByTag=="all" || gameObject.tag == triggerOnlyByTag)
                triggerNow(colObject);
		}
	}

	void triggerNow(Collider colObject)
	{
        // With sendCollider, the Collider is stored as the object value on every entry and remains
        // set.
        if (sendCollider)
            dispatchMessage(colObject);
        else
            dispatchMessage();

        // Here collider is this object's own Collider, while colObject is the other one. Destroy
        // is deferred to the end of the frame, so the remaining steps still run.
        if (destroyColliderOnEnter)
            Destroy(collider);
        if (destroyGameObjectOnEnter)
            Destroy(gameObject);
        if (disableColliderOnEnter)
            collider.enabled = false;
        if (disableTriggerOnEnter)
            triggerActive = false;
        if (destroyOtherColliderOnEnter)
            Destroy(colObject);
        if (disableOtherColliderOnEnter)
            colObject.enabled = false;
	}
}
