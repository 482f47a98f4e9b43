// Stand-in for the Unity Ads service (UnityEngine.Advertisements). There is no ad network here: no
// placement is ready and Show reports Failed, unless a test has called SetTestVideo for the placement.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static readonly Dictionary<string, ShowResult> videos = new Dictionary<string, ShowResult>();

        static Advertisement() { Host.Resetting += videos.Clear; }

        public static bool isSupported { get { return true; } }

        public static void Initialize(string gameId, bool testMode) { }

        public static bool IsReady(string placementId) { return videos.ContainsKey(placementId); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result;
            if (!videos.TryGetValue(placementId, out result)) result = ShowResult.Failed;
            videos.Remove(placementId);
            showOptions.resultCallback?.Invoke(result);
        }

        /// <summary>Not part of Unity Ads: for a test only, makes one video of the placement ready and says how it ends.</summary>
        public static void SetTestVideo(string placementId, ShowResult result) { videos[placementId] = result; }
    }
}
