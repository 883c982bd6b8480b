// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad is fetched or played. An ad
// is always ready; showing one logs its placement and reports how it ended, as watched to the end
// unless a test sets nextResult.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult nextResult = ShowResult.Finished;

        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId) { Debug.Log("ad shown: " + placementId); }

        public static void Show(string placementId, ShowOptions options)
        {
            Show(placementId);
            options.resultCallback(nextResult);
        }
    }
}
