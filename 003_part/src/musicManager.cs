using UnityEngine;

// The level's music on the "musicController" child of the globals, stopped for scripted scenes.
[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class musicManager : MonoBehaviour
{
	// Starts the music from the beginning (after an intro).
	public void play()
	{
		audio.Play();
	}

	// Goes back to the music after a scene's own tune, unless it still plays.
	public void playNormal()
	{
		if(!audio.isPlaying)
			audio.Play();
	}

	public void stop()
	{
		audio.Stop();
	}
}
