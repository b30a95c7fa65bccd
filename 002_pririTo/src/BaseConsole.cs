/*
 * Base for console pages; RegisterConsole forwards to the GameConsole on the same object, which
 * later calls RenderConsole.
 */
using UnityEngine;

[RequireComponent(typeof(GameConsole))]
public class BaseConsole : MonoBehaviour
{
    public virtual void RenderConsole()
    {
    }

    protected void RegisterConsole(string consoleName, BaseConsole console)
    {
        this.GetComponent<GameConsole>().RegisterConsole(consoleName, console);
    }
}
