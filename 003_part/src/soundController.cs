using UnityEngine;

[System.Serializable]
public class soundController : MonoBehaviour {

	//sfx for this object (back of truck)
	public AudioClip[] sounds;
 
	private GameObject[] soundBuffer;

 
 	public void Start () {
		// A fixed pool of 8 sources. At most 8 clips can overlap.
		soundBuffer = new GameObject[8];
		for(int i=0;i<soundBuffer.Length;i++){
			soundBuffer[i] = new GameObject("soundBuffer"+i);
			//hide with exaggerated height
			soundBuffer[i].transform.position = new Vector3(0, 1000, 0);
			AudioSource src = (AudioSource)soundBuffer[i].AddComponent(typeof(AudioSource));
			//dynamic fading of sounds :k
			src.rolloffMode = AudioRolloffMode.Linear;
			src.minDistance = 1.0f;
			//arbitrary distance to play sfx ;-)
			src.maxDistance = 10000.0f;
			src.volume = 0.8f;
			src.pitch = 1.25f;
		} //for all sounds
	} //init

//play a sound on a warm object
public void playSound(int index){
	// Takes the first idle source. If all 8 are busy, the request is dropped silently.
	for(int i=0;i<soundBuffer.Length;i++) {
		if(!soundBuffer[i].audio.isPlaying){
			// The index must be within the sounds array, or an exception is thrown.
			soundBuffer[i].audio.clip = sounds[index];
	 		soundBuffer[i].audio.Play();
	 		break;
		}
	}
 } //playSnd
}
