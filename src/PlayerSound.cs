using UnityEngine;
using UnityStandardAssets._2D;

public class PlayerSound : MonoBehaviour {
	private AudioSource _audio;
	private AudioClip[] _clip;
	public AudioClip _flesh;
	private AudioClip[] _bones;
	private AudioClip _sfxLightning;
	private SoundManager _sManager;
    private AudioSource _audio1;
    private AudioSource _audio2;
    private AudioSource _audio3;
	private GameController _gCon;

	// Use this for initialization
	void Start () {
		_audio = GetComponent<AudioSource>();
		_gCon = FindObjectOfType<GameController>();
        _audio1 = gameObject.AddComponent<AudioSource>();
        _audio1.loop = false;
        _audio1.playOnAwake = false;
        _audio1.pitch = 0.1f;
        _audio2 = gameObject.AddComponent<AudioSource>();
        _audio2.loop = false;
        _audio2.playOnAwake = false;
        _audio2.pitch = 1.5f;
		_sManager = FindObjectOfType<SoundManager>();
		_clip = _sManager._cry;
		_bones = _sManager._bones;
		_sfxLightning = _sManager._sfxLightning;

		_audio3 = gameObject.AddComponent<AudioSource>();
		_audio3.clip = _sfxLightning;
		_audio3.loop = true;
		_audio3.playOnAwake = true;
		_audio3.Play();
		_audio3.mute = true;
		if (gameObject.GetComponent<PlayerForce>().noHero) {
			_audio1.mute = true;
			_audio2.mute = true;
		}
		if (_gCon._demoMode) {
			_audio1.volume = 0;
			_audio2.volume = 0;
			_audio.volume = 0;
			_audio1.mute = true;
			_audio2.mute = true;
			_audio.mute = true;
		}
	}

	public void PlayRndHit() {
		if (_audio.isPlaying) return;
		_audio.PlayOneShot(_clip[Random.Range(0, _clip.Length)]);
	}

	public void PlayBones() {
		if (_audio1.isPlaying) return;
		_audio1.PlayOneShot(_bones[Random.Range(0, _bones.Length)]);
	}

	public void PlayLightning(bool _on) {
		_audio3.mute = _on;
	}

	public void PlayFlesh() {
		if (_audio2.isPlaying) return;
		_audio2.PlayOneShot(_flesh);
	}
 
	void Update () {
		
	}
}
