// Runs the named window actions that buttons send it (cButton.sendMessageToWindowManager).
public class WindowManager : MessageDispatcher {
}
