/*
 * Toggles a persistent on/off state stored under eventId, running do or undo actions and sending
 * messages to target. Start restores a saved done state by replaying Do, and each Execute flips
 * the state and saves it.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class Switch : Execution 
	{
		public string                        eventId;
		public string                        doFunction                                = "Deactivate";

		public Execution                     doExecution;
		public Execution                     undoExecution;

		public string                        undoFunction                              = "Activate";

		public GameObject                    target;
		
		private int                          done;
		
		/// <summary>
		/// One store shared by all Switch instances, so eventId keys must differ between switches.
		/// </summary>
		private static HardDisk              data                                           = new HardDisk("Switch",  Enums.Encryption.InHouse);
		
		void Start()
		{
			if(target == null)
				target = gameObject;
			
			Load();
			
			if(done == 1)
				Do();
		}
		
		public void Load()
		{
			data.Load();
			done = data.GetData<int>(eventId);
		}
		
		public void Save()
		{
			data.SetData<int>(eventId, done);
			data.Save();
		}

		public override void Execute()
		{
			if(done == 0)
				Do();
			else
				Undo();

			Save();
		}
		
		public void Do()
		{
			if(doExecution != null)
				doExecution.Execute();
			
			if(doFunction.notNullOrEmpty())
				target.SendMessage(doFunction, SendMessageOptions.DontRequireReceiver);
			
			done = 1;
		}
		
		public void Undo()
		{
			if(undoExecution != null)
				undoExecution.Execute();
			
			if(undoFunction.notNullOrEmpty())
				target.SendMessage(undoFunction, SendMessageOptions.DontRequireReceiver);
			
			done = 0;
		}
	}
}
