/*
 * Keeps one persistent instance that opens the Android email composer with the given subject and
 * body and an empty recipient; Init does its setup only once.
 */
using pririTo;
using Prime31;

public class MailComposer : Singleton<MailComposer> {

	void Awake() {
		Init();
	}

	public override void Init(){
		if(initialized) return;
		DiagnosticManager.AwakeBegin(this);
		initialized = true;
		DontDestroyOnLoad(this);
		DiagnosticManager.AwakeEnd(this);
	}
	
	void OnEnable() {}

	void OnDisable() {}

	public void ShowMailComposer(string subject, string text) {
		EtceteraAndroid.showEmailComposer(string.Empty, subject, text, false);		
	}

	public void MailComposerFinished(string result) {
	}
}
