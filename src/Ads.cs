/*
 * Keeps one ad component alive across scenes, starts the ad service in Start with the stored
 * consent choice, and shows an interstitial only when one has already loaded. Other scripts reach
 * it through the Instance property and reset its _count field before loading a level. FixedUpdate
 * runs an idle timer that any touch resets and that switches itself off after 15 seconds. The
 * interstitial callback methods are empty, so load, show, click and close events cause no action
 * here.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class Ads : MonoBehaviour, IInterstitialAdListener {
    public int _count;
    public float timeSleep;
    public bool CountAdsTime;
    private GoogleAnalyticsV3 GA;
    public bool consentValue;

    private static Ads instance = null;



    /// <summary>
    /// On first use it looks for an existing Ads in the scene; if there is none it builds a new
    /// GameObject carrying one, so callers get an instance either way.
    /// </summary>
    public static Ads Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(Ads)) as Ads;
            }
            if (instance == null)
            {
                GameObject Ads = new GameObject("Ads");
                instance = Ads.AddComponent(typeof(Ads)) as Ads;
                Debug.Log("Could not locate an Ads object. Ads was generated automatically.");
            }
            return instance;
        }
        private set { }
    }

	// Use this for initialization
    void Start()
    {
        // A missing key leaves consentValue at its Inspector value; a stored 0 means false and any
        // other number means true.
        if (PlayerPrefs.HasKey("consentValue"))
        {
            if (PlayerPrefs.GetInt("consentValue") == 0)
            {
                consentValue = false;
            }
            else
            {
                consentValue = true;
            }
        }

        GA = GameObject.FindObjectOfType<GoogleAnalyticsV3>();

        Appodeal.disableLocationPermissionCheck();
        Appodeal.initialize("YOUR_APPODEAL_APP_KEY", 135, consentValue);
        Appodeal.setInterstitialCallbacks(this);
    }

    void FixedUpdate()
    {
        if (CountAdsTime == true)
        {
            timeSleep += Time.fixedDeltaTime;
        }
        foreach (Touch myTouch in Input.touches)
        {
            if (myTouch.phase == TouchPhase.Stationary || myTouch.phase == TouchPhase.Began || myTouch.phase == TouchPhase.Moved)
            {
                timeSleep = 0;
            }
        }
        // The timer only grows while CountAdsTime is set; at a 0.02 s fixed step, about 750
        // untouched steps pass before the flag clears.
        if (timeSleep > 15)
        {
            CountAdsTime = false;
            timeSleep = 0;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this);

        // The object survives scene loads, so a scene that also holds an Ads would give two; the
        // copy whose Awake sees another destroys its own GameObject.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
    }
       

    public void ShowIntersitial () {
		// When no interstitial is loaded nothing is shown or queued; only the log line runs.
		if (Appodeal.isLoaded(Appodeal.INTERSTITIAL)) {
			Appodeal.show (Appodeal.INTERSTITIAL);
		}
		Debug.Log ("ads");
	}

    public void onInterstitialLoaded(bool _bool)
    {
    }

    public void onInterstitialFailedToLoad()
    {
    }

    public void onInterstitialShown()
    {
    }

    public void onInterstitialClosed()
    {
    }

    public void onInterstitialClicked()
    {
    }
}
