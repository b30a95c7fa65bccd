/*
 * Keeps a master volume applied to AudioListener.volume and a music volume scaled onto one
 * AudioSource. Init restores both from PlayerPrefs and reflects them on the optional sliders. The
 * setters change only the live values; nothing is stored until saveValues runs.
 */
using UnityEngine;
using pririTo;

public class SoundVolumeManager : Singleton<SoundVolumeManager>
{
    public UISlider musicSlider;
    public UISlider masterSlider;
	
    public AudioSource aSource;
	  
    private float musicSoundVolume;
	private float masterSoundVolume;
	private float baseMusicVolume;
	
    // Use this for initialization
    void Start()
    {
        Init();
    }
	
    public override void Init()
    {
        // Start and outside callers may both reach Init, so the flag limits the work to the first
        // call.
        if (initialized) return;
        initialized = true;
		
		DiagnosticManager.StartBegin( this );

        musicSoundVolume = PlayerPrefs.GetFloat("mV", 1.0f);
		masterSoundVolume = PlayerPrefs.GetFloat("sV", 1.0f);
        if(masterSlider) masterSlider.sliderValue = masterSoundVolume;
        if (musicSlider) musicSlider.sliderValue = musicSoundVolume;

		AudioListener.volume = masterSoundVolume;

		// An inspector-assigned source uses its own current volume as the base. A source found by
		// the "musicController" tag reads its base from "bmV" instead, with 0.5 as the default.
		if(aSource) {
	        baseMusicVolume = aSource.volume;	
		} else {
			GameObject go = GameObject.FindGameObjectWithTag("musicController");
			if(go) {
				aSource = go.GetComponent<AudioSource>();
				baseMusicVolume = PlayerPrefs.GetFloat("bmV", 0.5f);
			}
		}

		if(aSource) {
			// Example: base 0.5 and music level 0.6 give a source volume of 0.3.
			aSource.volume = baseMusicVolume * musicSoundVolume;
		}
		
		DiagnosticManager.StartEnd( this );
	}

    public void setMusicVolume(float val)
    {
        musicSoundVolume = val;
		if(aSource) {
			aSource.volume = baseMusicVolume * musicSoundVolume;
		}
    }

    public void setMasterVolume(float val)
    {
		masterSoundVolume = val;
		
		AudioListener.volume = masterSoundVolume;
	}


    // Mute is for the external device mute buttons (for like iPhone/iPad)
    public void muteOn()
    {
        Debug.Log("muteOn");
        AudioListener.volume = 0;
    }

    /// <summary>
    /// Restores the master level, not whatever listener volume was set before muting.
    /// </summary>
    public void muteOff()
    {		
		Debug.Log("muteOff");
		AudioListener.volume = masterSoundVolume;
    }

    /// <summary>
    /// Only the two levels are written; the base music volume is not saved here.
    /// </summary>
    public void saveValues()
    {
        PlayerPrefs.SetFloat("mV", musicSoundVolume);
		PlayerPrefs.SetFloat("sV", masterSoundVolume);
        PlayerPrefs.Save();
    }
}
