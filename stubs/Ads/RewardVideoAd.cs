// Stand-in for the rewarded-video ad network (an ad service: not rebuilt). Asked to show a video, it puts an ad
// screen over the game on a later frame, reports that the video showed, and after the video's length reports that it
// was watched to the end and closed. For tests the environment variable AD_NETWORK_FAIL makes it fail instead:
// "load" (no video could be loaded) or "play" (the video showed, then broke off and closed unwatched).
using System;
using System.Collections;
using UnityEngine;

public static class RewardVideoAd
{
    /// <summary>Game seconds a video plays.</summary>
    public const float VideoSeconds = 2f;

    public class Listener
    {
        public Action OnAdShow;
        public Action OnVideoComplete;
        public Action OnVideoError;
        public Action OnAdClose;
        public Action<string> OnLoadError;
    }

    public static void Show(string adSlot, Listener listener)
    {
        var screen = new GameObject("RewardVideoAd");
        screen.AddComponent<AdScreen>().StartCoroutine(Play(screen, adSlot, listener, Environment.GetEnvironmentVariable("AD_NETWORK_FAIL")));
    }

    private static IEnumerator Play(GameObject screen, string adSlot, Listener listener, string fail)
    {
        yield return null;
        if (fail == "load")
        {
            UnityEngine.Object.Destroy(screen);
            listener.OnLoadError?.Invoke("no video for " + adSlot);
            yield break;
        }
        listener.OnAdShow?.Invoke();
        yield return new WaitForSeconds(VideoSeconds);
        if (fail == "play") listener.OnVideoError?.Invoke();
        else listener.OnVideoComplete?.Invoke();
        UnityEngine.Object.Destroy(screen);
        listener.OnAdClose?.Invoke();
    }

    private sealed class AdScreen : MonoBehaviour { }
}
