// Not an SDK API: the host's switch over the ad SDK stand-ins (UnityEngine.Advertisements and
// GoogleMobileAds.Api in this folder), so that both the ads and the no-ads paths can be run.
using System.Collections.Generic;

public static class AdsStandIn
{
    /// <summary>While on (default), Advertisement is ready after Initialize and an interstitial is loaded after LoadAd.</summary>
    public static bool Available = true;

    /// <summary>Every ad shown, in order: "unity:" + placement ("" for the default) or "google:" + ad unit id.</summary>
    public static readonly List<string> Shown = new List<string>();

    internal static bool UnityInitialized;
    internal static int Generation;

    /// <summary>Available on, nothing initialized or loaded (earlier interstitials stay unloaded), Shown emptied.</summary>
    public static void Reset()
    {
        Available = true;
        Shown.Clear();
        UnityInitialized = false;
        Generation++;
    }
}
