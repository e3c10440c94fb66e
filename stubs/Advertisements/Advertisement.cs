// Stand-in for the Unity ad service (not its code): an ad is always ready, and a shown ad plays at
// once: the placement is logged and the options' resultCallback hears ShowResult.Finished.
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
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            Debug.Log("Ad shown: " + placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
