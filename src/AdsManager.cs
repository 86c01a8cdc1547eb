using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Spawned once by StartGame and kept across scene loads. Loads and shows the interstitials that the
/// other scripts ask for by SendMessage on Android.
/// </summary>
public class AdsManager : MonoBehaviour
{
	public string interstitialUnitId = "interstitial";
	private InterstitialAd interstitial;

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}

	void LoadInstertitials ()
	{
		RequestInterstitial ();
	}

	void RequestInterstitial ()
	{
		interstitial = new InterstitialAd (interstitialUnitId);
		interstitial.LoadAd (new AdRequest ());
	}

	void ShowInterstitial ()
	{
		if (interstitial != null && interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
	}
}
