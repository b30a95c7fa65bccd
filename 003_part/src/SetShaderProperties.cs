/*
 * Holds an inspector-set renderer and a setSharedMaterial flag that defaults to true; Start and
 * Main do nothing with them.
 */
using Boo.Lang.Runtime;

[System.Serializable]
public class SetShaderProperties : UnityEngine.MonoBehaviour
{
    public UnityEngine.Renderer renderTarget;
    public bool setSharedMaterial;
    private UnityEngine.GameObject lightSource;
    
    public SetShaderProperties()
    {
        setSharedMaterial = true;
    }
    
    public virtual void Start()
    {
    }
    
    public virtual void Main()
    {
    }
}
