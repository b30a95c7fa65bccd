/*
 * Graph step that reads the body text from a data source by id, casts it to string, and opens the
 * mail composer with the fixed subject.
 */
using pririTo;
using UnityEngine;

namespace pririTo {
	public class ShowMailComposer : Execution {
		
		public string subject;
		public DataConnection textSource;
		public string dataId;

		public override void Execute() {
			string text = (string) textSource.GetData(dataId);
			Singleton<MailComposer>.instance.ShowMailComposer(subject,text);
		}
	}
}
