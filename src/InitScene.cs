using UnityEngine;

//this scene resets our player data, saves it and loads it back
//awake is used for initing all data so the first scene is guaranteed to be correct
public class InitScene : MonoBehaviour {

    public ParticleSystem ps;
    void Awake () {

	// Overwrites any saved progress with an empty start at level 1 before reloading it from disk.
	Variables.MyPlayerData.MyPrefectures = new System.Collections.Generic.List<string>();
	Variables.MyPlayerData.MyLevel = 1;
	HelperScript.SaveMyData();
	HelperScript.LoadPlayerData();
    }

    void Update() {
	// Any key toggles the particle system.
	if (Input.anyKeyDown) {
	    if (!ps.isPlaying) {
		Debug.Log("trying to play aprticle system");
		ps.Play();
	    } else {
		Debug.Log("trying to stop particle system");
		ps.Stop();
	    }
	}
    }
	
    // Use this for initialization
    void Start () {
	
    }
}
