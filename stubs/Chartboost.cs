// Stand-in for the Chartboost SDK, an ad service that cannot run here: it prints what it would show.
using UnityEngine;

namespace ChartboostSDK {

public enum CBLocation { HomeScreen }

public static class Chartboost {
    public static void showInterstitial(CBLocation location) {
        Engine.Print("Chartboost interstitial at " + location);
    }
}
}
