// Stand-in for Unity Ads, an ad service that cannot run here: it prints what it would show, and is
// ready once initialised.
namespace UnityEngine.Advertisements {

public static class Advertisement {
    static bool initialised;

    public static void Initialize(string appId) {
        initialised = true;
        Engine.Print("Unity Ads initialised for " + appId);
    }

    public static bool IsReady() {
        return initialised;
    }

    public static void Show() {
        Engine.Print("Unity Ads shown");
    }
}
}
