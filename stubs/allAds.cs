// Stand-in for the game's ad services (Unity Ads, Leadbolt, AppLovin), which are not rebuilt: it
// only prints which ad was asked for.
using System;

public static class allAds
{
    public static void unityAds() => Console.WriteLine("[ad] unity ad asked for");
    public static void leadboltAds() => Console.WriteLine("[ad] leadbolt ad asked for");
    public static void appLovinAd() => Console.WriteLine("[ad] applovin ad asked for");
}
