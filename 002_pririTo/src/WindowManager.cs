/// <summary>
/// Runs the named window actions that buttons send it (cButton.sendMessageToWindowManager).
/// </summary>
public class WindowManager : MessageDispatcher {
}
