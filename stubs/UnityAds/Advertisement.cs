// Stands in for Unity Ads' Advertisement: a plain ad service. Once initialised an ad is always
// ready, and showing one plays it to the end at once (one log line) and reports Finished to the
// callback; before that nothing is ready and Show reports Failed.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        private static bool s_Initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            s_Initialized = true;
        }

        public static bool IsReady()
        {
            return s_Initialized;
        }

        public static PlacementState GetPlacementState(string placementId)
        {
            return s_Initialized ? PlacementState.Ready : PlacementState.NotAvailable;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = s_Initialized ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("Advertisement.Show(\"" + placementId + "\"): " + result);
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(result);
            }
        }
    }
}
