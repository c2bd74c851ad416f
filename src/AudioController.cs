using UnityEngine;
using System.Collections.Generic;

//plays audio for whole application
public class AudioController : MonoBehaviour {

	public enum CLIP {
		CORRECT_ANSWER,
		INCORRECT_ANSWER,
		BUTTON_CLICK,
	    MAP_UNLOCKED,
	    ZOOM
	}
	
	public AudioClip CorrectClip;
	public AudioClip IncorrectClip;
	public AudioClip ButtonClickedClip;
    public AudioClip MapUnlockedClip;
    public AudioClip BgmClip;
    public AudioClip ZoomClip;

    //we have multiple sources playing audio at once, so store them here
	private List<AudioSource> audioSources;
    //maps an enum to the appropiate clip
	private Dictionary<CLIP, AudioClip> audioDictionary;
    private static AudioController instance;

    /// <summary>
    /// Keeps one instance across scenes; a duplicate created by reloading a scene destroys itself.
    /// </summary>
    void Awake () {
	if (instance != null) {
	    GameObject.Destroy(gameObject);
	} else {
	    instance = this;
	}

	DontDestroyOnLoad(gameObject);

	audioSources = new List<AudioSource>();
	// Source order on the object matters: 0 plays effects, 1 plays background music, 2 plays the
	// button click.
	AudioSource[] sources = GetComponents<AudioSource>();
	for (int i = 0; i < sources.Length; i++) {
	    audioSources.Add(sources[i]);

	}

	audioDictionary = new Dictionary<CLIP, AudioClip>();
	audioDictionary.Add(CLIP.CORRECT_ANSWER, CorrectClip);
	audioDictionary.Add(CLIP.INCORRECT_ANSWER, IncorrectClip);
	audioDictionary.Add(CLIP.BUTTON_CLICK, ButtonClickedClip);
	audioDictionary.Add(CLIP.MAP_UNLOCKED, MapUnlockedClip);
	audioDictionary.Add(CLIP.ZOOM, ZoomClip);
	}

    //this class is a singleton, there should only ever be one
    public static AudioController GetInstance() {
	return instance;
    }

    public void PlayUiClip(CLIP clip) {
	if (Variables.SoundEffectsOn) {

	    //button click uses a different source
	    if (clip == CLIP.BUTTON_CLICK) {
		//written like this if the current clip is playing stop
		//blindly set time and play
		audioSources[2].time = 0;
		// Resetting time first restarts the click from the beginning even if it is still playing.
		audioSources[2].Play();
	    } else {
		// Effects share source 0, so a new effect cuts off the one still playing.
		audioSources[0].clip = audioDictionary[clip];
		audioSources[0].Play();
	    }
	}
    }

    public void PlayBgm() {

	if (Variables.BgmOn) {
	    var source = audioSources[1];
	    source.clip = BgmClip;
	    // Playback starts 2 seconds into the clip.
	    source.time = 2.0f;
	    source.volume = 0.5f;
	    source.loop = true;
	    source.Play();
	}
    }

    //only one bgm is allowed to play at a time
    //so the game knows to stop the bgm when it leaves its respectful scene
    public void StopBgm() {

	if (audioSources[1].clip != null) {
	    // Paused rather than stopped; PlayBgm sets time to 2.0 again, so it does not resume where
	    // it left off.
	    audioSources[1].Pause();
	}
    }

    
	
}
