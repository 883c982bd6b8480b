// Stand-in for the GoogleAnalytics plug-in's Client: nothing is sent over the network; Send logs the
// hit built since CreateHit, its type and fields, as one line.
using UnityEngine;

namespace GoogleAnalytics
{
    public enum GoogleAnalyticsHitType { EVENT }

    public static class Client
    {
        static string hit;

        public static void CreateHit(GoogleAnalyticsHitType type) { hit = "analytics hit: " + type; }

        public static void SetEventCategory(string category) { hit += " category=" + category; }

        public static void SetEventAction(string action) { hit += " action=" + action; }

        public static void SetEventLabel(string label) { hit += " label=" + label; }

        public static void SetEventValue(int value) { hit += " value=" + value; }

        public static void Send() { Debug.Log(hit); }
    }
}
