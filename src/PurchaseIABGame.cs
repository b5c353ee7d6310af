/*
 * Holds the no-ads product ID and a license key field, and finds the GameController and Analytics
 * at start.
 */
using UnityEngine;

public class PurchaseIABGame : MonoBehaviour {
    public const string sku_no_ads = "no_ads1";
    private GameController _iManager;
    private Analytics _mAnalytics;

    public string GoogleApi = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    // Use this for initialization
    void Start () {
        _iManager = FindObjectOfType<GameController>();
        _mAnalytics = FindObjectOfType<Analytics>();
	}

}
