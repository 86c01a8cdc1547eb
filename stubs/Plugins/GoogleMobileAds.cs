// Stand-in for the Google Mobile Ads SDK: only what AdsManager calls. A plain stand-in: no network and no
// ad content; a loaded interstitial logs when it is shown.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest {}

	public class InterstitialAd
	{
		private readonly string adUnitId;
		private bool loaded;

		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd (AdRequest request) { loaded = true; }

		public bool IsLoaded () { return loaded; }

		public void Show () { Debug.Log ("Interstitial shown: " + adUnitId); }
	}
}
