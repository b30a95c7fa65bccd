using UnityEngine;

// The globals' value codec slot (globals.vCodec); the saves go through gCodec.
[System.Serializable]
public class valCodec : MonoBehaviour
{
}
