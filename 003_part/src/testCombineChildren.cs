/*
 * Holds an inspector list of GameObjects; Start does nothing with it.
 */
using UnityEngine;

[System.Serializable]
public class testCombineChildren : MonoBehaviour {
    public GameObject[] combineObjects;

    public void Start () {
    }
}
