/*
 * Debug page registered as "Saved Values" that writes one integer under a typed name into a typed
 * gCodec table, and can wipe all PlayerPrefs.
 */
using UnityEngine;
using pririTo;

[RequireComponent(typeof(GameConsole))]
public class SavedValueConsole : BaseConsole
{
    /// <summary>
    /// These fields keep the text-field contents between GUI frames, since each TextField call
    /// returns the edited text.
    /// </summary>
    private string variableName = string.Empty;
    private int variableValue = 0;
    private string tableName = "sval";

    void Awake()
    {
        RegisterConsole("Saved Values", this);
    }

    public override void RenderConsole()
    {
        GUILayout.Label("Saved Values", GameConsole.guiStyle);
        GUILayout.Space(20); // Apply spacing
		GUILayout.BeginHorizontal();
		GUILayout.Label("Table Name: ", GameConsole.labelGuiStyle, GameConsole.buttonStyle);
		tableName = GUILayout.TextField(tableName, GameConsole.labelGuiStyle, GameConsole.buttonStyle);
		
		GUILayout.Label("Var Name: ", GameConsole.labelGuiStyle, GameConsole.buttonStyle);
		variableName = GUILayout.TextField(variableName, GameConsole.labelGuiStyle, GameConsole.buttonStyle);
		
		GUILayout.Label("Value: ", GameConsole.labelGuiStyle, GameConsole.buttonStyle);
		// TryParse sets variableValue to 0 when it cannot parse the text, so typing a letter or
		// clearing the field resets the value to 0.
		int.TryParse(GUILayout.TextField(variableValue.ToString(), GameConsole.labelGuiStyle, GameConsole.buttonStyle),out variableValue);


        if (GUILayout.Button("Save", GameConsole.guiStyle, GameConsole.buttonStyle))
		{
			gCodec.createNewTable();
			gCodec.addValue(variableName,variableValue);
            gCodec.save(tableName);
		}
		
		if (GUILayout.Button("Clear Cloud Data", GameConsole.guiStyle, GameConsole.buttonStyle))
		{
			// Deletes every PlayerPrefs key, not only the saved values.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
		}
		GUILayout.EndHorizontal();
    }
}
