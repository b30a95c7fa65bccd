/*
 * Dispatches its message when a label's text equals, or differs from, compareText, but only when
 * CompareTextAndDispatchMessage is called.
 */
using pririTo;
using UnityEngine;

public class OnTextValue : MessageDispatcher
{
    public cUILabel label;

    public CustomDataType.CompareType compareType = CustomDataType.CompareType.Equal;
    public string compareText;

    protected void Awake()
    {
        base.Awake();
        // Falls back to a label on the same object; the as cast gives null if that label is not a
        // cUILabel, and comparing then does nothing.
        if (label == null)
            label = (gameObject.GetComponent<UILabel>() as cUILabel);
    }

    public void CompareTextAndDispatchMessage()
    {
        if (label != null)
        {
            // Any compare type other than Equal is treated as not-equal.
            if (compareType == CustomDataType.CompareType.Equal)
            {
                if (label.text == compareText)
                    dispatchMessage();
            }
            else
            {
                if (label.text != compareText)
                    dispatchMessage();
            }
        }
    }

}
