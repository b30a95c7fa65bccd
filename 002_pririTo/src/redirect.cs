/*
 * At Start, loads the level named under the PlayerPrefs key loadLevel, or defaultRedirect when
 * that key is absent.
 */
using UnityEngine;
using UnityEngine;

public class redirect : MonoBehaviour 
{
    public string defaultRedirect;

    void Start()
    {
        DiagnosticManager.StartBegin(this);

        string loadLevel = PlayerPrefs.GetString("loadLevel", defaultRedirect);
        Application.LoadLevel(loadLevel);

        DiagnosticManager.StartEnd(this);
	}
}
