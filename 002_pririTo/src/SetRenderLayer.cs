/*
 * Assigns a layer either to this object alone or to every object under it that carries a Renderer,
 * optionally once in Start.
 */
using UnityEngine;

public class SetRenderLayer : MonoBehaviour {
    public enum behaviour
    {
        This,
        MeshRendereInChildren
    }
    public behaviour type = behaviour.This;
    public bool onStart = false;
    public int layer = 0;
    void Start()
    {
        DiagnosticManager.StartBegin(this);

        if (onStart)
        {
            setRenderLayer();
        }

        DiagnosticManager.StartEnd(this);
    }

    //public custom functions
    public void setRenderLayer()
    {
        setLayer(layer);
    }
    public void setRenderLayer(behaviour inputType)
    {
        type = inputType;
        setLayer(layer);
    }
    public void setRenderLayer(LayerMask inputLayer)
    {
        setLayer(inputLayer);
    }
    public void setRenderLayer(LayerMask inputLayer, behaviour inputType)
    {
        type = inputType;
        setLayer(inputLayer);
    }
    //custom private functions
    private void setLayer(LayerMask setLayer)
    {
        if (type == behaviour.This)
        {
            gameObject.layer = setLayer;
        }
        if (type == behaviour.MeshRendereInChildren)
        {
            Renderer[] childRenders = gameObject.GetComponentsInChildren<Renderer>();
            foreach (Renderer jx in childRenders)
            {
                jx.gameObject.layer = setLayer;
            }
        }
    }
}
