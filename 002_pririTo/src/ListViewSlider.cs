using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using pririTo;

/// <summary>
/// List view only for 1 element. its slides with swipes
/// </summary>
public class ListViewSlider : ListView
{
    public enum SlideMode : int
    {
        FadeOut = 0,
        SlideOut = 1
    }

    public SlideMode slideMode;					// mode to select which animation to use at the disappiering elements
    public bool loopPages;						// able to setup pager to send the count from last to first and same with other direction
    public float slideToSpeedUp = 1f;			// factor can speedup the speed of show each element to element to "slide to" element
    public DotIndicator dotIndicator;			// optional dotIndicator script to mark the active element

    private int elementIndex;					// the active element's index
    /// <summary>
    /// Starting at -1 makes the first SlideList differ from any valid index, so the first slide
    /// always lays the elements out.
    /// </summary>
    private int lastElementIndex = -1;		// the last active element's index
    private Pager pager;						// loops through the elements, can be configured to loop from last to first, page through pages and so on
    private bool animating;						// while animating to an element, the user is not able to swipe several times
    private int lastSlideDirection;				// caches the last slide direction


    void Start()
    {
        DiagnosticManager.StartBegin(this);

        Init();

        DiagnosticManager.StartEnd(this);
    }

    protected override void Init()
    {
        base.Init();
        if (useStaticElements)
        {
            // With dynamic data, the pager and the indicator are set up in Create when the data
            // arrives; static elements already exist at this point, so they are set up here.
            pager = new Pager(0, elements.Count, loopPages);
            CreateIndicator();
        }
    }

    /// <summary>
    /// Creates the elements and its gui widgets.
    /// Sets the pager to the new elements count. (extra function to clean up the initialisation in the normal usecase -> always call base function)
    /// Sets the DotIndicator 
    /// </summary>
    public override void Create(object[] objects)
    {
        base.Create(objects);
        // A rebuilt list always starts on its first element, and -1 forces the next slide to
        // redraw.
        elementIndex = 0;
        lastElementIndex = -1;
        pager = new Pager(0, elements.Count, loopPages);
        CreateIndicator();
    }

    public void CreateIndicator()
    {
        if (dotIndicator)
        {
            dotIndicator.destroyIndicator();
            dotIndicator.createIndicator(elements.Count);
        }
    }

    /// <summary>
    /// slides forward to the next ListViewSlider element.
    /// </summary>
    public void SlideForward()
    {
        // While SlideTo is stepping, single swipes are ignored so they cannot shift the order in
        // between its steps.
        if (animating)
            return;

        elementIndex = pager.pageUp();
        ShiftElementOrderForward();
        lastSlideDirection = 1;
        SlideList();
        Debug.Log("elementIndex: " + elementIndex);
    }


    /// <summary>
    /// slides backwards to the next ListViewSlider element.
    /// </summary>
    public void SlideBackward()
    {
        if (animating)
            return;

        elementIndex = pager.pageDown();
        ShiftElementOrderBackward();
        lastSlideDirection = -1;
        SlideList();
        Debug.Log("elementIndex: " + elementIndex);
    }

    /// <summary>
    /// slides to the element row befor displaying it.
    /// the amount of elements between will be slided to.
    /// </summary>
    /// <param name="index"></param>
    public void SlideTo(int index)
    {
        if (animating)
            return;

        // calculate the amount of elements between the last row and the "slideTo"-target
        int diffCount = (index - elementIndex);

        Debug.Log("index: " + index);
        Debug.Log("elementIndex: " + elementIndex);
        Debug.Log("diffCount: " + diffCount);

        // do not move if the amount is zero
        if (diffCount != 0)
        {
            StartCoroutine(SlideToRoutine(diffCount, index));
        }
    }

    /// <summary>
    /// does the slideTo function and takes care of showing each element
    /// </summary>
    IEnumerator SlideToRoutine(int diffCount, int index)
    {
        cGlobals.disableAllButtonInteraction();
        animating = true;

        // tweenDuration is shortened for the whole run and restored at the end, so every tween in
        // between uses the faster value; for example, 0.35 with a speed-up of 2 gives 0.175 per
        // step.
        float tDuration = tweenDuration;
        tweenDuration /= slideToSpeedUp;

        // go the element count
        for (int i = 0; i < Mathf.Abs(diffCount); i++)
        {
            yield return new WaitForSeconds(tweenDuration);
            Debug.Log("base.tweenDuration: " + tweenDuration);
            if (diffCount > 0)
            {
                elementIndex = pager.pageUp();
                ShiftElementOrderForward();

                lastSlideDirection = 1;
            }
            else
            {
                elementIndex = pager.pageDown();
                ShiftElementOrderBackward();
                lastSlideDirection = -1;
            }
            SlideList();
        }

        // since the index is on an element, the index must be set after each element shows
        elementIndex = index;
        // The extra 0.1 seconds lets the final tween finish before input is enabled again.
        yield return new WaitForSeconds(tweenDuration + 0.1f);
        tweenDuration = tDuration;
        animating = false;
        cGlobals.enableAllButtonInteraction();
        Debug.Log("elementIndex: " + elementIndex);
    }

    // only slides if value changed
    private void SlideList()
    {
        if (lastElementIndex != elementIndex)
        {
            UpdatePosition();
            if (dotIndicator)
            {
                dotIndicator.setActiveDot(elementIndex);
            }
            Singleton<langManager>.instance.swapFonts();
        }
        lastElementIndex = elementIndex;
    }

    /// <summary>
    /// Updates the position of the elements and decorate them with a animation.
    /// This method calculates the target position of the active element ending in the start position
    /// </summary>
    public void UpdatePosition()
    {
        int i = 0;
        foreach (ViewElement vE in elementsOrder)
        {
            if (vE.widget == null)
            {
                continue;
            }
            vE.targetPosition = startPos + offsetVec * i;

            // An element that wrapped from one end to the other would otherwise tween across every
            // other element, so it is faded or slid out instead.
            if (vE.positionLoop)
            {
                StartCoroutine(TargetPositionLoop(vE));
            }
            else
            {
                TweenPosition tp = TweenPosition.Begin(vE.widget, tweenDuration, vE.targetPosition);
                tp.method = UITweener.Method.EaseInOut;
            }
            i++;
        }
    }

    /// <summary>
    /// Checks if element is lost during Coroutine.
    /// (May happen if you destroy the list and use the list in coroutine)
    /// </summary>
    /// <param name="vE">The ViewElement to check if exists</param>
    /// <returns>false if element is still available.</returns>
    private bool ObjectLost(ViewElement vE)
    {
        if (vE == null)
            return true;
        if (vE.widget == null)
            return true;

        return false;
    }

    /// <summary>
    /// This method decorate the elements are beehind the scroll boundaries depending on the SlideMode. (FadeOut, SlideOut).
    /// 2 current modes:
    /// 1.FadeOut - When value changes it fades out the GUI and sets it to next position.
    /// 2.Slide - When value changes goes slighty out of bound and the comes back to new target position.
    /// </summary>
    IEnumerator TargetPositionLoop(ViewElement vE)
    {

        if (ObjectLost(vE))
            yield break;

        // The flag is cleared before any wait, so a later layout pass tweens this element
        // normally.
        vE.positionLoop = false;
        if (slideMode == SlideMode.FadeOut)
        {
            // fade out
            GuiAction.FadeOut(vE.widget, tweenDuration / 2);
            yield return new WaitForSeconds(tweenDuration / 2);

            if (ObjectLost(vE))
                yield break;

            // position change
            vE.widget.transform.localPosition = vE.targetPosition;

            // fade in
            GuiAction.FadeIn(vE.widget, tweenDuration / 2);
        }

        if (slideMode == SlideMode.SlideOut)
        {
            //the animation goes half the tweenDuration time out of the screen in one direction then it instantly sets the position to the other direction out of the screen and goes back to position.
            if (lastSlideDirection == 1)
            {
                // This moves the element one slot further in the current direction, off screen,
                // over half the duration.
                TweenPosition.Begin(vE.widget, tweenDuration / 2, vE.widget.transform.localPosition - offsetVec).method = UITweener.Method.EaseInOut;
            }
            if (lastSlideDirection == -1)
            {
                TweenPosition.Begin(vE.widget, tweenDuration / 2, vE.widget.transform.localPosition + offsetVec).method = UITweener.Method.EaseInOut;
            }

            yield return new WaitForSeconds(tweenDuration / 2);

            if (ObjectLost(vE))
                yield break;

            if (lastSlideDirection == 1)
            {
                // The element jumps to one slot beyond its new target on the opposite side, then
                // slides in during the second half.
                vE.widget.transform.localPosition = vE.targetPosition + offsetVec;
            }
            if (lastSlideDirection == -1)
            {
                vE.widget.transform.localPosition = vE.targetPosition - offsetVec;
            }

            if (lastSlideDirection == 1)
            {
                TweenPosition.Begin(vE.widget, tweenDuration / 2, vE.targetPosition).method = UITweener.Method.EaseInOut;
            }
            if (lastSlideDirection == -1)
            {
                TweenPosition.Begin(vE.widget, tweenDuration / 2, vE.targetPosition).method = UITweener.Method.EaseInOut;
            }
        }
    }
}
