/*
 * At start, finds the globals component by tag and, if this object has a GUITexture, shows the
 * langTexture entry for the current language index.
 */
using Boo.Lang.Runtime;

[System.Serializable]
public class langTexSwitcher : UnityEngine.MonoBehaviour
{
    private globals global;
    public UnityEngine.Texture[] langTexture;
    
    // Use this for initialization
    public virtual void Start()
    {
        UnityEngine.GameObject gGameObject = ((UnityEngine.GameObject)(UnityEngine.GameObject.FindWithTag("globals")));
        global  = ((globals)(gGameObject.GetComponent("globals")));
        if (GetComponent<UnityEngine.GUITexture>())
        {
            // langTexture needs an entry for every language index that can occur.
            GetComponent<UnityEngine.GUITexture>().texture  = langTexture[global.levelG.currentLang];
        }
    }
    
    public virtual void Main()
    {
    }
}
