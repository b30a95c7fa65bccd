/*
 * Console page registered as "Facebook Data"; its render draws only a heading and spacing, with no
 * buttons.
 */
using UnityEngine;
using pririTo;
using Facebook;
using Facebook.MiniJSON;


[RequireComponent(typeof(GameConsole))]
public class FacebookDataConsole : BaseConsole
{
    void Awake()
    {
        RegisterConsole("Facebook Data", this);
    }

    public override void RenderConsole()
    {
        GUILayout.Label("Social Networking Manager");
        GUILayout.Space(20); // Apply spacing
    }
}
