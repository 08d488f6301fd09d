// Stand-in for the engine's ad service: no network and no real ads. An ad is always ready; it
// "plays" for one second of real time, then ends with the result the run chose (Engine
// .NextAdResult, used once), Finished when none was chosen.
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
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = Engine.NextAdResult ?? ShowResult.Finished;
            Engine.NextAdResult = null;
            Engine.After(null, 1f, true, () => options.resultCallback(result));
        }
    }
}
