/*
 * Graph step that reads the message text from a data source by id, logs it to the console, and
 * opens the SMS composer with it.
 */
using pririTo;
using UnityEngine;

namespace pririTo {
	public class ShowSmsComposer : Execution {
		
		public DataConnection textSource;
		public string dataId;

		public override void Execute() {
			string text = (string) textSource.GetData(dataId);			
			Debug.Log("ShowSmsComposer result: "+text);
			Singleton<SmsComposer>.instance.ShowSmsComposer(text);
		}
	}
}
