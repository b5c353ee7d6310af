/*
 * Start adds three AudioSources next to the existing one: bones at pitch 0.1, flesh at pitch 1.5,
 * and a looping lightning clip, with clip sets taken from SoundManager. Each Play method returns
 * while its source is still playing, so hits do not stack. noHero mutes bones and flesh, and demo
 * mode silences all but the lightning source.
 */
using UnityEngine;
using UnityStandardAssets._2D;

public class PlayerSound : MonoBehaviour {
	private AudioSource _audio;
	private AudioClip[] _clip;
	public AudioClip _flesh;
	private AudioClip[] _bones;
	private AudioClip _sfxLightning;
	private SoundManager _sManager;
    private AudioSource _bonesAudio;
    private AudioSource _fleshAudio;
    private AudioSource _lightningAudio;
	private GameController _gCon;

	// Use this for initialization
	void Start () {
		_audio = GetComponent<AudioSource>();
		_gCon = FindObjectOfType<GameController>();
        _bonesAudio = gameObject.AddComponent<AudioSource>();
        _bonesAudio.loop = false;
        _bonesAudio.playOnAwake = false;
        _bonesAudio.pitch = 0.1f;
        _fleshAudio = gameObject.AddComponent<AudioSource>();
        _fleshAudio.loop = false;
        _fleshAudio.playOnAwake = false;
        _fleshAudio.pitch = 1.5f;
		_sManager = FindObjectOfType<SoundManager>();
		_clip = _sManager._cry;
		_bones = _sManager._bones;
		_sfxLightning = _sManager._sfxLightning;

		_lightningAudio = gameObject.AddComponent<AudioSource>();
		_lightningAudio.clip = _sfxLightning;
		_lightningAudio.loop = true;
		_lightningAudio.playOnAwake = true;
		// The loop starts playing and is then muted, so later mute changes toggle it on and off
		// without restarting it.
		_lightningAudio.Play();
		_lightningAudio.mute = true;
		if (gameObject.GetComponent<PlayerForce>().noHero) {
			_bonesAudio.mute = true;
			_fleshAudio.mute = true;
		}
		if (_gCon._demoMode) {
			_bonesAudio.volume = 0;
			_fleshAudio.volume = 0;
			_audio.volume = 0;
			_bonesAudio.mute = true;
			_fleshAudio.mute = true;
			_audio.mute = true;
		}
	}

	public void PlayRndHit() {
		if (_audio.isPlaying) return;
		// Random.Range with int arguments excludes the maximum, so any element of a non-empty
		// array can be picked.
		_audio.PlayOneShot(_clip[Random.Range(0, _clip.Length)]);
	}

	public void PlayBones() {
		if (_bonesAudio.isPlaying) return;
		_bonesAudio.PlayOneShot(_bones[Random.Range(0, _bones.Length)]);
	}

	public void PlayLightning(bool _on) {
		_lightningAudio.mute = _on;
	}

	public void PlayFlesh() {
		if (_fleshAudio.isPlaying) return;
		_fleshAudio.PlayOneShot(_flesh);
	}
 
	void Update () {
		
	}
}
