namespace NodeCanvas.DialogueTrees{

	//THESE NAMES CANNOT CHANGE
	public enum DLGEvents{OnActorSpeaking, OnDialogueOptions, OnDialogueStarted, OnDialoguePaused, OnDialogueFinished}
}
