/*
 * Runs a three-slot carousel over tweenTargets. Each target carries a viewDetail whose curPos is
 * -1, 0 or 1 and whose itemID picks one of viewCount items. A scroll tweens every target one slot
 * by posChange, fades in the one reaching 0 and fades out those leaving it, and moves one pushed
 * past an edge to the opposite slot with a new item id. When a position tween ends,
 * setFinalSlideTransform snaps all targets to the resting transforms Start recorded for their
 * slot.
 */
using UnityEngine;
using pririTo;

public class viewSlider : MonoBehaviour {

    public int viewCount = 0;

    public viewDetail vDetailLast;
    public viewDetail vDetailCurrent;
    public viewDetail vDetailNext;

    public Transform[] tweenTargets;

    public Vector3 translateDistance;
    public Vector3 translateOffset;
    public Vector3 scaleTo;
    public Vector3 scaleTo1 = new Vector3(1f, 1f, 1f);

    public float moveLeft;
    public float baseDuration;
    private Vector3 translateVec;
    private Vector3 mScale;
    private Vector3 mPos;

    private int posChange = 0;
    private int nextPos;
    private int curID;
    private float duration;
    private UITweener.Method tweenMethod;
    /// <summary>
    /// Resting transform per slot, indexed by curPos + 1.
    /// </summary>
    private viewSlider.viewTrans[] finViewTrans = new viewSlider.viewTrans[3];

    private bool loadBaseViewData = false;


    void Start() {
        DiagnosticManager.StartBegin(this);

        translateVec = translateDistance;
        tweenMethod = UITweener.Method.EaseInOut;

        for(int i = 0; i < finViewTrans.Length; i++) {
            finViewTrans[i] = new viewSlider.viewTrans();
        }
  
        // Expects three targets with distinct curPos values in -1..1; each target's starting local
        // transform becomes the rest pose of its slot.
        int hlp = tweenTargets[0].gameObject.GetComponent<viewDetail>().curPos + 1;
        finViewTrans[hlp].position = tweenTargets[0].localPosition;
        finViewTrans[hlp].scale = tweenTargets[0].localScale;
        finViewTrans[hlp].rotation = tweenTargets[0].localRotation;

        hlp = tweenTargets[1].gameObject.GetComponent<viewDetail>().curPos + 1;
        finViewTrans[hlp].position = tweenTargets[1].localPosition;
        finViewTrans[hlp].scale = tweenTargets[1].localScale;
        finViewTrans[hlp].rotation = tweenTargets[1].localRotation;

        hlp = tweenTargets[2].gameObject.GetComponent<viewDetail>().curPos + 1;
        finViewTrans[hlp].position = tweenTargets[2].localPosition;
        finViewTrans[hlp].scale = tweenTargets[2].localScale;
        finViewTrans[hlp].rotation = tweenTargets[2].localRotation;

        DiagnosticManager.StartEnd(this);
    }

    //------------------------------------------

    public void setViewCount(int viewCount) {
        this.viewCount = viewCount;

        // The first call has the three details load their data; later calls reset it and give the
        // last detail the final item index, viewCount - 1.
        if(!loadBaseViewData) {
            vDetailNext.loadBaseData();
            vDetailCurrent.loadBaseData();
            vDetailLast.loadBaseData();
            
            loadBaseViewData = true;
        }
        else {
            vDetailNext.setBaseData();
            vDetailCurrent.setBaseData();
            vDetailLast.setBaseData();
            vDetailLast.setLastId(viewCount-1);
        }
    }

    //------------------------------------------
    
    private bool isScrollAllowed() {
        // A single item has nothing to scroll to.
        if(viewCount == 1) {
            return false;
        }
        return true;
    }

    //------------------------------------------

    public void scrollUp() {
        if(!isScrollAllowed()) { return; }
        // -1 lowers every target's curPos by one; the plain variants use baseDuration with
        // EaseInOut, and the fast ones use the given duration with linear timing.
        posChange = -1;
        duration = baseDuration;
        tweenMethod = UITweener.Method.EaseInOut;
        scrollItem();
    }

    //------------------------------------------

    public void scrollDown() {
        if(!isScrollAllowed()) { return; }
        posChange = 1;
        duration = baseDuration;
        tweenMethod = UITweener.Method.EaseInOut;
        scrollItem();
    }

    //------------------------------------------

    public void scrollUpFast(float duration) {
        if(!isScrollAllowed()) { return; }
        posChange = -1;
        this.duration = duration;
        tweenMethod = UITweener.Method.Linear;
        scrollItem();
    }

    //------------------------------------------

    public void scrollDownFast(float duration) {
        if(!isScrollAllowed()) { return; }
        posChange = 1;
        this.duration = duration;
        tweenMethod = UITweener.Method.Linear;
        scrollItem();
    }

    //------------------------------------------

    public void scrollItem() {
        foreach(Transform targetObject in tweenTargets) { 
            mScale = targetObject.localScale;
            mPos = targetObject.localPosition;
            curID = targetObject.gameObject.GetComponent<viewDetail>().itemID;
            // nextPos ranges from -2 to 2, since curPos is -1..1 and posChange is ±1.
            nextPos = targetObject.gameObject.GetComponent<viewDetail>().curPos + posChange;
                    
            // The target arriving in the centre is told to updateView, its item id is broadcast as
            // the scroll point, its scale is multiplied by scaleTo1, and it fades in.
            if(nextPos == 0) {
                targetObject.gameObject.SendMessage("updateView", 1);
                BroadcastMessage("updateScrollPoint", curID, SendMessageOptions.DontRequireReceiver);
                // Scale tweens start only while this component is enabled; the position tween
                // below always runs.
                if(enabled) {
                    TweenScale.Begin (targetObject.gameObject, duration, Vector3.Scale(mScale, scaleTo1)).method = tweenMethod;
                }
                // The offset is added for the item entering the centre and subtracted for items
                // leaving it, so translateOffset shifts the centre slot relative to the sides.
                translateVec = (translateDistance * posChange) + translateOffset;
                targetObject.gameObject.SendMessage("fIn");
            }
            else if(nextPos == -1 || nextPos == 1) {
                if(enabled) {
                    TweenScale.Begin (targetObject.gameObject, duration, Vector3.Scale(mScale, scaleTo)).method = tweenMethod;
                }
                translateVec = (translateDistance * posChange) - translateOffset;
                targetObject.gameObject.SendMessage("fOut");
            }
            else if(nextPos == 2) {
                // Pushed past the edge: the target travels twice the step, then takes slot -1 and
                // an item id three back, wrapped. With viewCount 5 and curID 1, -2 becomes 3.
                translateVec = (translateDistance * posChange) * 2;
                nextPos = -1;
                int hlp = curID - (3 % viewCount);
                if(hlp < 0) {
                    hlp += viewCount;
                }
                targetObject.gameObject.GetComponent<viewDetail>().itemID = hlp;
                targetObject.gameObject.BroadcastMessage("hide");
            }
            else if(nextPos == -2) {
                translateVec = (translateDistance * posChange) * 2;
                nextPos = 1;
                // Mirror of the case above: with viewCount 5 and curID 3, 6 becomes 1; with
                // viewCount 2, 3 % 2 = 1, so the id moves by one.
                int hlp = curID + (3 % viewCount);
                if(hlp >= viewCount) {
                    hlp -= viewCount;
                }
                targetObject.gameObject.GetComponent<viewDetail>().itemID = hlp;
                targetObject.gameObject.BroadcastMessage("hide");
            }

            // Each target's tween reports to setFinalSlideTransform when it finishes, while curPos
            // is updated now, before any tween ends.
            TweenPosition t = TweenPosition.Begin (targetObject.gameObject, duration, mPos + translateVec);
            t.method = tweenMethod;
            t.eventReceiver = gameObject;
            t.callWhenFinished = "setFinalSlideTransform";
            targetObject.gameObject.GetComponent<viewDetail>().curPos = nextPos;
         
            Debug.Log("curPos: "+nextPos);
            Debug.Log("curID: "+curID);
        }
    }

    //------------------------------Final Transformation of Slide Elements------------

    public void setFinalSlideTransform() {
        // Runs once per finished position tween, so three times per scroll. Each run snaps every
        // target to its slot's rest pose, which also removes the extra travel of a wrapped target.
        Debug.Log("FIN!");
        foreach(Transform targetObject in tweenTargets) { 
            int hlp = targetObject.gameObject.GetComponent<viewDetail>().curPos + 1;
            targetObject.localPosition = finViewTrans[hlp].position;
            targetObject.localScale = finViewTrans[hlp].scale;
            targetObject.localRotation = finViewTrans[hlp].rotation;
        }
    }

    private class viewTrans {
        public Vector3 position;
        public Vector3 scale;
        public Quaternion rotation;
    }
}
