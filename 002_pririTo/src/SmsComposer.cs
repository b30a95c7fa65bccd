/*
 * Keeps one persistent instance that hands a message body to the Android SMS composer; Init does
 * its setup only once, guarded by the inherited initialized flag.
 */
using pririTo;
using Prime31;

public class SmsComposer : Singleton<SmsComposer> {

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

	public void ShowSmsComposer(string text) {
		EtceteraAndroid.showSMSComposer(text);
	}

	public void SmsComposerFinished(string result) {
	}
}
