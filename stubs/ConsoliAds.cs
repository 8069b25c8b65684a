// Stand-in for the ConsoliAds ad SDK: there is no ad network here, so an interstitial is only logged.
using UnityEngine;

public class ConsoliAds {
	public static ConsoliAds Instance = new ConsoliAds ();

	public void ShowInterstitial (int sceneIndex) {
		Debug.Log ("ConsoliAds: interstitial requested for scene " + sceneIndex + " (no ad shown)");
	}
}
