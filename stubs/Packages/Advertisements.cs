// Stand-in for the Unity Ads package (UnityEngine.Advertisements): ads are ready once the service
// is initialised, unless a test makes none ready (Driver.AdsReady), and each ad shown is watched
// to the end unless a test has it skipped (Driver.AdsWatched).
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        internal static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Driver.Record("ads initialised");
        }

        public static bool IsReady(string placementId) => initialized && Driver.AdsReady;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = !IsReady(placementId) ? ShowResult.Failed : Driver.AdsWatched ? ShowResult.Finished : ShowResult.Skipped;
            Driver.Record("ad " + placementId + ": " + result);
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}
