/*
 * Sends screen views and events to the analytics component found in the scene, choosing the screen
 * by the loaded scene index: the preload scene starts a session, the menu logs its name, and the
 * level scene logs the level number and visual style.
 */
using UnityEngine;

public class Analytics : MonoBehaviour {
    public GoogleAnalyticsV3 componentAnalitycs;
    public string sceneName;
	private int _level;
	private int _style;
	private string _styleName;

	// Use this for initialization
	void Start () {
		componentAnalitycs = GameObject.FindObjectOfType<GoogleAnalyticsV3> ();
		if (Application.loadedLevel == (int)SceneID.PRELOAD){
			componentAnalitycs.StartSession();
		}
		if(Application.loadedLevel == (int)SceneID.MENU){
			componentAnalitycs.LogScreen("Main Menu");
		}
		if(Application.loadedLevel == (int)SceneID.LEVEL){
			// Levels are stored zero-based, so curLevel 2 with style 1 logs "Level 3 Retro"; a
			// style other than 0 or 1 leaves the name empty.
			_level = 1+PlayerPrefs.GetInt("curLevel");
			if(PlayerPrefs.HasKey("style")){
				_style = PlayerPrefs.GetInt("style");
			}
			if(_style == 0){
				_styleName = "Classic";
			}
			if(_style == 1){
				_styleName = "Retro";
			}
			componentAnalitycs.LogScreen("Level "+_level+" "+_styleName);
		}
	}
	
    public void BuyAnimation(string _name){
        // Each event method logs under a fixed category, with the given name as the action and a
        // value of 0.
        componentAnalitycs.LogEvent("Animation Category","" + _name, "Default Description", 0);
    }
	
    public void BuyItems(string _name){
        componentAnalitycs.LogEvent("Items Category", "" + _name, "Default Description", 0);
    }

    public void EventGame(string _name)
    {
        componentAnalitycs.LogEvent("Event", "" + _name, "Default Description", 0);
    }

    public void BuyRealPurchase(string _name)
    {
        componentAnalitycs.LogEvent("Purchase Category", "" + _name, "Default Description", 0);
    }
}
