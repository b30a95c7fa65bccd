/*
 * Debug overlay that loads a gCodec table into a Hashtable and draws every key and value across
 * the whole screen. The toolbar appears only while the console preference is on and picks the
 * table name. Loading happens only through the "Debug Console" or "Refresh" button, and Close
 * hides the overlay by dropping the table.
 */
using UnityEngine;
using System.Collections;
using pririTo;



public class SavedValueViewer : Singleton<SavedValueViewer>
{
    private Hashtable hTable;
    private GUIStyle guiSyle;
    private GUIStyle guiSyle_Button;
    /// <summary>
    /// Name used by the next load; the load buttons change only this name, not the table already
    /// shown.
    /// </summary>
    private string currentTable = "achval";

    public void showValues(string table)
    {

        hTable = gCodec.load(table);


        // The label style is created here, so it exists whenever hTable is set and the overlay
        // draws.
        guiSyle = new GUIStyle();
        guiSyle.normal.textColor = Color.white;
        guiSyle.fontSize = 18;

        currentTable = table;
    }


    void OnGUI()
    {
        if (Singleton<Preferences>.instance.isGameConsoleActivated)
        {
            GUILayout.BeginHorizontal();

            if (GUILayout.Button("Debug Console"))
            {
                showValues(currentTable);
            }

            if (GUILayout.Button("load 'sval'"))
            {
                currentTable = "sval";
            }

            if (GUILayout.Button("load 'achval'"))
            {
                currentTable = "achval";
            }
            if (GUILayout.Button("load 'achgval'"))
            {
                currentTable = "achgval";
            }
            if (GUILayout.Button("give 25000 resource"))
            {
                Singleton<ResourceManager>.instance.addResourceValue("coinCount",25000);
                Singleton<ResourceManager>.instance.saveResources();
            }

            GUILayout.EndHorizontal();
        }

        if (hTable != null)
        {
            // The rectangle starts at -10 on both axes, so the box's top and left borders fall
            // outside the screen.
            Rect rec = new Rect(-10, -10, Screen.width + 10, Screen.height + 10);
            GUI.Box(rec, string.Empty);
            GUILayout.Label("Saved Value Viewer:", guiSyle);
            GUILayout.Space(20);

            foreach (string key in hTable.Keys)
            {

                GUILayout.Label(key + ": " + hTable[key].ToString(), guiSyle);
            }
            GUILayout.Space(20);

            if (GUILayout.Button("Refresh"))
            {
                showValues(currentTable);
            }

            GUILayout.Space(20);

            if (GUILayout.Button("Reset All"))
            {
                // Each key gets 0 written through its own new table saved under currentTable, and
                // the level is reloaded afterwards.
                foreach (string key in hTable.Keys)
                {

                    gCodec.createNewTable();
                    gCodec.addValue(key, 0);
                    gCodec.save(currentTable);
                }
                Singleton<cGlobals>.instance.reloadLevel();
            }

            GUILayout.Space(20);

            if (GUILayout.Button("Close"))
            {
                hTable = null;
            }
        }






    }

}
