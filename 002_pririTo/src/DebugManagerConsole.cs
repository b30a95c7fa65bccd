/*
 * Debug page registered as "Debug Manager Data", with buttons that post or clear the
 * DebugManager's collected data.
 */
using UnityEngine;
using pririTo;

[RequireComponent(typeof(GameConsole))]
public class DebugManagerConsole : BaseConsole
{
    void Awake()
    {
        RegisterConsole("Debug Manager Data", this);
    }

    public override void RenderConsole()
    {
        GUILayout.Label("Debug Manager", GameConsole.guiStyle);
        GUILayout.Space(20); // Apply spacing

        if (GUILayout.Button("Post Debug", GameConsole.guiStyle, GameConsole.buttonStyle))
		{
			Singleton<DebugManager>.instance.postDebugData();
		}

        GUILayout.Space(20); // Apply spacing

        if (GUILayout.Button("Clear Debug Data", GameConsole.guiStyle, GameConsole.buttonStyle))
        {
            Singleton<DebugManager>.instance.clearDebugData();
        }

        GUILayout.Space(20);

        // Destroys the whole GameObject, which also removes the GameConsole and every other page
        // attached to it.
        if (GUILayout.Button("Close Console", GameConsole.guiStyle, GameConsole.buttonStyle))
        {
            Destroy(this.gameObject);
        }

    }
}
