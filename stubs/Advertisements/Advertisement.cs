// Stand-in for Unity Ads (UnityEngine.Advertisements): there is no ad network; once initialized, an ad
// is always ready and "plays" at once, to the end.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        private static bool initialized;

        public static void Initialize(string gameId)
        {
            initialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            // This always reports Finished at once; Unity Ads can also report Skipped or Failed.
            showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
