// Stand-in for the ad service (UnityEngine.Advertisements); these machines have none. No ad is
// ready until the host says which result the next ad will bring (Advertisement.SetNextResult);
// Show then sets isShowing and calls the result callback on a later frame, never inside Show.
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
        static ShowResult? next;
        static bool showing;
        /// <summary>How many ads were shown (host-readable).</summary>
        public static int ShownCount;

        /// <summary>Makes one ad ready, which will end with the given result (host).</summary>
        public static void SetNextResult(ShowResult result) { next = result; }
        internal static void Reset() { next = null; showing = false; ShownCount = 0; }

        public static bool isShowing { get { return showing; } }
        public static bool IsReady() { return next.HasValue && !showing; }
        public static bool IsReady(string placementId) { return IsReady(); }
        public static void Show(ShowOptions options) { Show(null, options); }
        public static void Show(string placementId, ShowOptions options)
        {
            // An ad that is not ready fails, on a later frame like any other result.
            bool ready = IsReady();
            ShowResult result = ready ? next.Value : ShowResult.Failed;
            if (ready) { next = null; showing = true; ShownCount++; }
            GameObject runner = new GameObject("AdServiceStandIn");
            Object.DontDestroyOnLoad(runner);
            runner.AddComponent<AdRunner>().Begin(result, options, ready);
        }

        // Ends the ad on a later frame and calls back.
        class AdRunner : MonoBehaviour
        {
            ShowResult result;
            ShowOptions options;
            bool shown;
            int frames;
            internal void Begin(ShowResult r, ShowOptions o, bool s) { result = r; options = o; shown = s; }
            void Update()
            {
                if (++frames < 2) return;
                if (shown) showing = false;
                Destroy(gameObject);
                options?.resultCallback?.Invoke(result);
            }
        }
    }
}
