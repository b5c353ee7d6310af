/*
 * Applies the saved "sound" setting to the global listener volume: 0 plays at full volume, 1
 * mutes, and a missing key or other values leave the volume as it is.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public AudioClip[] _cry;
	public AudioClip _sfxClick;
	public AudioClip[] _bones;
	public AudioClip _sfxLightning;
	int mute;
	
	void Start () {
		if(PlayerPrefs.HasKey("sound")){
			mute = PlayerPrefs.GetInt("sound");
			if(mute == 0){
				AudioListener.volume = 1;	
			}
			if(mute == 1){
				AudioListener.volume = 0;	
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
