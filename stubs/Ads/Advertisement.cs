// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), written from this project's scripts:
// ready after Initialize while AdsStandIn.Available; Show ends at once (Finished), nothing is played.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode = false)
        {
            AdsStandIn.UnityInitialized = true;
        }

        public static bool IsReady() { return IsReady(null); }

        public static bool IsReady(string placementId)
        {
            return AdsStandIn.UnityInitialized && AdsStandIn.Available;
        }

        public static void Show() { Show(null, null); }

        public static void Show(string placementId) { Show(placementId, null); }

        /// <summary>Shows the ad if ready; the callback gets Finished, or Failed when no ad was ready.</summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            bool ready = IsReady(placementId);
            if (ready) AdsStandIn.Shown.Add("unity:" + (placementId ?? ""));
            if (showOptions != null && showOptions.resultCallback != null)
                showOptions.resultCallback(ready ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
