using UnityEngine;
using System.Collections.Generic;

public class RadioButtonController : MessageDispatcher
{
    [System.Serializable]
    public class radioButton
    {
        public string name;
        public GameObject activated;
        public GameObject deActivated;
        [HideInInspector]
        public bool active;
    }

    public string activeOnStart;                                        // the button which is active at the start
    public radioButton[] radioButtons;                                  // a list of all buttons available to select


    private Dictionary<string, radioButton> buttons = new Dictionary<string, radioButton>();            // buttons converted to an dictionary
    private string lastRadioButtonName;                                 // the button which hold the last activation state
    /// <summary>
    /// init may run from Start or earlier from any public call, and this flag makes it run only
    /// once.
    /// </summary>
    private bool initialized = false;                                   // this script has to wait for other scripts to initialize


    void Start()
    {
        DiagnosticManager.StartBegin(this);
        pririTo.DebugManager.Log(this, "Start");
        init();
        DiagnosticManager.StartEnd(this);
    }

    /// <summary>
    /// this script has to wait for other scripts to initialize. so its possible to init later by calling this function externally
    /// </summary>
    public void init()
    {
        if (initialized)
        {
            return;
        }
        initialized = true;

        foreach (radioButton button in radioButtons)
        {
            // Duplicate button names throw here, and the initialized flag is already set, so init
            // will not run again.
            buttons.Add(button.name, button);
        }

        if (activeOnStart.notNullOrEmpty())
        {
            setAct(activeOnStart);
        }
    }

    /// <summary>
    /// stores the last activated radio button
    /// </summary>
    /// <param name="lastName">name of the last activated radio button</param>
    public void setLast(string lastName)
    {
        if (!initialized)
        {
            init();
        }
        // The name is stored even if no button has it; clickLast checks for it before use.
        lastRadioButtonName = lastName;
    }

    /// <summary>
    /// triggers the last activated radio button
    /// </summary>
    public void clickLast()
    {
        if (!initialized)
        {
            init();
        }
        if (lastRadioButtonName.notNullOrEmpty() && buttons.ContainsKey(lastRadioButtonName))
        {
            dispatchMessage(lastRadioButtonName);
            setAct(lastRadioButtonName);
        }
    }

    /// <summary>
    /// activates a button by its name. Because the button links are sent as parameters from he scene object must be activated manually
    /// </summary>
    /// <param name="radioButtonName">name of the radio button to activate</param>
    public void click(string radioButtonName)
    {
        pririTo.DebugManager.Log(this, "click: " + radioButtonName);
        if (!initialized)
        {
            init();
        }
        if (buttons.ContainsKey(radioButtonName))
        {
            dispatchMessage(radioButtonName);
            // Only click records the button for clickLast; the message is dispatched before the
            // visuals change.
            lastRadioButtonName = radioButtonName;
            setAct(radioButtonName);
        }
    }

    /// <summary>
    /// activates only the visual states but does not store this button as the lastRadioButton. (a bad solution)
    /// </summary>
    /// <param name="radioButtonName">name of the radio button to activate</param>
    public void clickWorkAroundForShitCode(string radioButtonName)
    {
        pririTo.DebugManager.Log(this, "click: " + radioButtonName);
        if (!initialized)
        {
            init();
        }
        if (buttons.ContainsKey(radioButtonName))
        {
            dispatchMessage(radioButtonName);
            setAct(radioButtonName);
        }
    }

    /// <summary>
    /// activates a button by its name.
    /// </summary>
    /// <param name="name">name of the radio button to activate</param>
    public void setAct(string name)
    {
        // Every button is reset first, so exactly one ends up active; an unknown name throws after
        // they have all been turned off.
        foreach (radioButton button in buttons.Values)
        {
            button.activated.SetActive(false);
            button.deActivated.SetActive(true);
            button.active = false;
        }

        buttons[name].active = true;
        buttons[name].activated.SetActive(true);
        buttons[name].deActivated.SetActive(false);
    }

    public void addButton(string name, GameObject activated, GameObject deActivated)
    {
        pririTo.DebugManager.Log(this, "Add Button: " + name);
    }
}
