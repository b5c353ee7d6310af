/*
 * Cycles random prefabs endlessly: each pass fades a full-screen image to black, destroys the
 * shown prefab, creates another, fades back in, waits five seconds and starts a new pass of the
 * same coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Demo : MonoBehaviour {
    public Image _img;
    public GameObject[] _scenes;
    private int numScene;
    private GameObject _curLevel;

	// Use this for initialization
	void Start () {
        numScene = Random.Range(0, _scenes.Length);
        StartCoroutine(AddLevel());
	}

    void CreateLevel() {
        
    }

    IEnumerator AddLevel() {
        // Replaces the index chosen in Start; integer Random.Range excludes its upper bound, so
        // the index stays inside _scenes.
        numScene = Random.Range(0,_scenes.Length);
        if (_curLevel != null) {
            // About eleven steps of 0.1 alpha, each waiting at least 0.01 s of scaled time; the
            // first pass skips this because nothing is shown yet.
            for (float i = 0; i < 1.1f; i += 0.1f){
                _img.color = new Color(0,0,0,i);
                yield return new WaitForSeconds(0.01f);
            }
            Destroy(_curLevel);
        }
        _curLevel = Instantiate(_scenes [numScene]);
        for (float i = 0; i < 1.1f; i += 0.1f){
            _img.color = new Color(0,0,0,1-i);
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(5);
        numScene = Random.Range(0,_scenes.Length);
        StartCoroutine(AddLevel());
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
