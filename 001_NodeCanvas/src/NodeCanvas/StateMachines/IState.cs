namespace NodeCanvas.StateMachines{
	
	///Required Interface for a class to be classified as a State
	public interface IState{
		/// <summary>
		/// Read-only state data; FSM is the state machine that owns the state.
		/// </summary>
		string name {get; }
		float elapsedTime {get; }
		FSM FSM {get; }
	}
}
