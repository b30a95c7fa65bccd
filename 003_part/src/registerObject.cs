/*
 * In Awake, if registerRenderer is set and a Renderer is present, sends that renderer up the
 * hierarchy to registerRenderer methods such as spriteTexture's.
 */
using Boo.Lang.Runtime;

[System.Serializable]
public class registerObject : UnityEngine.MonoBehaviour
{
    public bool registerRenderer;
    
    public registerObject()
    {
        registerRenderer = false;
    }
    
    public virtual void Awake()
    {
        if (registerRenderer && GetComponent<UnityEngine.Renderer>())
        {
            gameObject.SendMessageUpwards("registerRenderer", GetComponent<UnityEngine.Renderer>());
        }
    }
    
    public virtual void Main()
    {
    }
}
