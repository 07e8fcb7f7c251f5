// Stand-in for AdMob's sample script, an ad service that cannot run here: it prints what it would
// show. An interstitial shows once per request.
using UnityEngine;

public class GoogleMobileAdsDemoScript: MonoBehaviour {
    bool isLoaded;

    public void RequestBanner() {
        Engine.Print("AdMob banner shown");
    }

    public void RequestInterstitial() {
        isLoaded = true;
        Engine.Print("AdMob interstitial requested");
    }

    public void ShowInterstitial() {
        Engine.Print(isLoaded ? "AdMob interstitial shown" : "AdMob interstitial not ready");
        isLoaded = false;
    }
}
