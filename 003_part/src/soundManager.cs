using UnityEngine;
using System.Collections;

[System.Serializable]
public class soundClass
{
	public string soundName;
	public AudioClip[] clips;
}

// The named sounds of one object (the player, an enemy, the level's "soundController"): each name
// has clip variations, and one of them, picked at random, plays on the object's AudioSource.
[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class soundManager : MonoBehaviour
{
	public soundClass[] sounds;
	// Set when the object may make no more sound (a dying enemy).
	public bool soundLocked;
	private Hashtable htSounds;

	public void Awake()
	{
		htSounds = new Hashtable();
		foreach(soundClass x in sounds)
			htSounds[x.soundName] = x;
	}

	// False when the sound is not played: locked, or no clip under that name.
	public bool playSound(string soundName)
	{
		return playSound(soundName, false);
	}

	// Plays the sound unless the level played the same variation of it last time.
	public void playSoundIfAllowed(string soundName)
	{
		playSound(soundName, true);
	}

	private bool playSound(string soundName, bool checkLevel)
	{
		soundClass x = htSounds[soundName] as soundClass;
		if(soundLocked || x == null || x.clips.Length == 0)
			return false;
		int index = Random.Range(0, x.clips.Length);
		if(checkLevel && !((globals)GameObject.FindWithTag("globals").GetComponent("globals")).levelG.isSoundAllowed(soundName, index))
			return false;
		audio.PlayOneShot(x.clips[index]);
		return true;
	}

	// Drops a sound that this level never plays.
	public void deleteSound(string soundName)
	{
		htSounds.Remove(soundName);
	}
}
