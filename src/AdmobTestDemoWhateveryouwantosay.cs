using UnityEngine;

/// <summary>
/// Sample component that hooks into the ad manager's full-screen ad events for as long as it is
/// enabled.
/// </summary>
public class AdmobTestDemoWhateveryouwantosay : MonoBehaviour {
	void OnEnable () {
//EASY STEP 2 : Attach to the events
 		PRIDALIN.Ads.PRIDALINAdmanager.Instance.onInterstitialAdClosed += onInterstitialAdClosed;
		PRIDALIN.Ads.PRIDALINAdmanager.Instance.onInterstitialAdWillShow += onInterstitialAdWillShow;
    }
     
    /// <summary>
    /// Every handler added in OnEnable is removed here, so a disabled or destroyed component is not
    /// kept attached to the manager's events.
    /// </summary>
    void OnDisable () {
//EASY STEP 3 : Don't forget to unattach the events :-(
        PRIDALIN.Ads.PRIDALINAdmanager.Instance.onInterstitialAdClosed -= onInterstitialAdClosed;
        PRIDALIN.Ads.PRIDALINAdmanager.Instance.onInterstitialAdWillShow -= onInterstitialAdWillShow;
    }
     
    void onInterstitialAdClosed() {
//EASY STEP 4: Do whatever you want to do here.

	}
     
    void onInterstitialAdWillShow() {
//EASY STEP 4: Do whatever you want to do here.
     
	}
	/// <summary>
	/// Lists the manager's manual calls. If it were invoked, the calls would run in the order
	/// written.
	/// </summary>
	void SyntaxDemos () 
	{
//INTERSTITIAL ADS DOC 2 : Copy paste this code before manually showing an ad. 
		PRIDALIN.Ads.PRIDALINAdmanager.Instance.Init();
 
//INTERSTITIAL ADS DOC 3 : Call this when you want to manually show ads over the screen. 
//Call this with true if you want to only show ads if previous ad is completely loaded.
 		PRIDALIN.Ads.PRIDALINAdmanager.Instance.ShowAds(true);
 
//INTERSTITIAL ADS DOC 4 : You can call this too IF you don't care about the previous ad showed already. 
//By added false, it will not check for load and force load the ad..
		PRIDALIN.Ads.PRIDALINAdmanager.Instance.ShowAds(false);
 
//INTERSTITIAL ADS DOC 4 : You can call this too, but it will have no effect IF previous ad was not showed. 
		PRIDALIN.Ads.PRIDALINAdmanager.Instance.StartInterstitial();
 
//REMOVE ADS DOC 1 : Before showing ad , run this code to check if the ad was removed or not by user previously.
		bool isAdRemoved = PRIDALIN.Ads.PRIDALINAdmanager.Instance.IsAdRemoved;
 
//REMOVE ADS DOC 2 : After user purchase removing ad , do this somewhere, for example after purchasing or restored !
		PRIDALIN.Ads.PRIDALINAdmanager.Instance.SetAdIsRemoved();
	}
}
