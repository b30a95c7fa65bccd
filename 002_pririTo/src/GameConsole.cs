/*
 * Hosts the in-game debug console. Page components on the same GameObject register by name during
 * Awake. OnGUI draws an open button, or, once open, close and destroy buttons, a row of page
 * buttons and the chosen page. Start removes the whole object when the preference turns the
 * console off, and sets the static styles that pages read while rendering.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using pririTo;

public class GameConsole : MonoBehaviour
{
	public bool dontDestroyOnLoad = false;

	/// <summary>
	/// Whether the full console is drawn instead of the single open button.
	/// </summary>
	private bool renderConsole = false;
	/// <summary>
	/// Static so every page uses the sizes set in Start: height 75 and minimum width 125.
	/// </summary>
	public static GUILayoutOption[] buttonStyle;
	public static GUIStyle guiStyle = null;
	public static GUIStyle labelGuiStyle = null;
	public GUIStyle enterGuiStyle;
	public GUIStyle enterLabelGuiStyle;

	BaseConsole currentConsole;
	Dictionary<string, BaseConsole> consoles = new Dictionary<string, BaseConsole>();

	/// <summary>
	/// A second page under the same name is logged as an error and ignored, so the first page keeps
	/// that name.
	/// </summary>
	public void RegisterConsole(string consoleName, BaseConsole console)
	{
		if (consoles.ContainsKey(consoleName))
		{
			DebugManager.LogError(this, "RegisterConsole: Console with name '" + consoleName + "' already registered!");
			return;
		}

		consoles.Add(consoleName, console);
	}


    void Start()
    {
        DiagnosticManager.StartBegin(this);
        if (!Singleton<Preferences>.instance.isGameConsoleActivated)
        {
            Destroy(this.gameObject);
            return;
        }

		if (dontDestroyOnLoad)
		{
			DontDestroyOnLoad(this);
		}

        buttonStyle = new GUILayoutOption[2];
        buttonStyle[0] = GUILayout.Height(75);
        buttonStyle[1] = GUILayout.MinWidth(125);

   
			guiStyle = enterGuiStyle;
			labelGuiStyle = enterGuiStyle;

        DiagnosticManager.StartEnd(this);
    }

    void OnGUI()
    {
        GUILayout.Space(25);

        if (!renderConsole)
        {
            // Draw primary menu
            GUILayout.Space(100);
            // Opening sets the static flags that turn off game button handling; both the close and
            // destroy buttons restore them.
            if (GUILayout.Button("Open Game Console", buttonStyle))
            {
                renderConsole = true;
                cButton.ignoreButtonActions = true;
                ButtonBase.DeactivateButtonInteraction();
            }
        }
        else
        {
            //-- Default Buttons --//
            if (GUILayout.Button("Destroy Game Console", buttonStyle))
            {
                renderConsole = false;
                cButton.ignoreButtonActions = false;
                ButtonBase.ActivateButtonInteraction();

                Destroy(this.gameObject);
            }
            if (GUILayout.Button("Close Game Console", buttonStyle))
            {
                renderConsole = false;
                cButton.ignoreButtonActions = false;
                ButtonBase.ActivateButtonInteraction();
            }

            // Draw secondary menu
            GUILayout.BeginHorizontal();
            foreach (string consoleName in consoles.Keys)
            {
                GUILayout.Space(20);
                // Picking a page only stores it; renderConsoles draws it below in this frame and
                // in later frames.
                if (GUILayout.Button(consoleName, guiStyle, buttonStyle))
                {
                    currentConsole = consoles[consoleName];
                }
            }

            GUILayout.EndHorizontal();
            // Draw inner menu
            renderConsoles();
        }
    }

	private void renderConsoles()
	{
		GUILayout.BeginVertical();
		if (currentConsole)
		{
			currentConsole.RenderConsole();
		}
		GUILayout.EndVertical();
	}
}
