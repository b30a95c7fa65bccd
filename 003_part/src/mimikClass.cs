/*
 * Serializable pairing of a name with a Renderer, holding no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class mimikClass {

    public String mimikName;
    public Renderer mimikRenderer;
    
}
