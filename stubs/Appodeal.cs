// Stand-in for the Appodeal ad plug-in (AppodealAds.Unity.Api and .Common): no network and no key
// check. After initialize with a mask holding INTERSTITIAL an interstitial counts as loaded; show
// prints one line, saying when the user gave no consent to personal data, and calls the shown and
// closed callbacks.
using System;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
	public class Appodeal
	{
		public const int INTERSTITIAL = 1;
		static int _adTypes;
		static bool _hasConsent;
		static IInterstitialAdListener _listener;

		public static void disableLocationPermissionCheck() { }
		public static void initialize(string appKey, int adTypes, bool hasConsent) { _adTypes = adTypes; _hasConsent = hasConsent; }
		public static void setInterstitialCallbacks(IInterstitialAdListener listener) { _listener = listener; }
		public static bool isLoaded(int adTypes) { return adTypes != 0 && (_adTypes & adTypes) == adTypes; }
		public static bool show(int adTypes)
		{
			Console.WriteLine(_hasConsent ? "Appodeal: interstitial shown" : "Appodeal: interstitial shown, not personalised");
			_listener?.onInterstitialShown();
			_listener?.onInterstitialClosed();
			return true;
		}
		internal static void Clear() { _adTypes = 0; _hasConsent = false; _listener = null; }
	}
}

namespace AppodealAds.Unity.Common
{
	public interface IInterstitialAdListener
	{
		void onInterstitialLoaded(bool isPrecache);
		void onInterstitialFailedToLoad();
		void onInterstitialShown();
		void onInterstitialClosed();
		void onInterstitialClicked();
	}
}
