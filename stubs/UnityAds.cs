// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ads are fetched. Placements
// are ready once it is initialised; Show logs the placement and hands the callback the viewer's
// result. Only a test's own call changes the result or makes a placement not ready.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }
        public static string gameId { get; private set; }
        public static bool testMode { get; private set; }

        /// <summary>Not the service's API: what the viewer does, placements with no ad, and what was shown.</summary>
        public static ShowResult viewerResult = ShowResult.Finished;
        public static readonly HashSet<string> notReady = new HashSet<string>();
        public static readonly List<string> shown = new List<string>();

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            Advertisement.testMode = testMode;
            isInitialized = true;
        }

        public static bool IsReady(string placementId) => isInitialized && !notReady.Contains(placementId);

        public static void Show(string placementId) => Show(placementId, new ShowOptions());

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Ad shown: " + placementId);
            shown.Add(placementId);
            showOptions.resultCallback?.Invoke(viewerResult);
        }
    }
}
