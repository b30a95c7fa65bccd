/*
 * Plain data for one level; index is 0-based and shown as index+1 in the info panel.
 */
using UnityEngine;

public class levelDef {
    public int index = 0;
    public string name;
    public bool completed = false;
    public bool unlocked = false;

    public int coinCount = 0;

    public int coinReq = 0;
    public int gemReq = 0;

    public int score = 0;
}
