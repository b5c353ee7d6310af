using UnityEngine;

public class AdsBtn : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OpenURL()
    {
        Application.OpenURL("market://details?id=com.example.ragdollgame");
    }
}
