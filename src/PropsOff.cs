using UnityEngine;

public class PropsOff : MonoBehaviour {
    public int curLevel;

	// Use this for initialization
	void Start () {
	    if (PlayerPrefs.HasKey("curLevel"))
	    {
	        curLevel = PlayerPrefs.GetInt("curLevel");
	    }
	    if (curLevel == 6 || curLevel == 7 || curLevel == 12 || curLevel == 13 || curLevel == 14)
	    {
	        gameObject.SetActive(false);
	    }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
