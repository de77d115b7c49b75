// Stand-in for the ad plug-in (AdController over AdmobAdLib): no video is ready until a test
// makes one ready; showing one only prints.
using UnityEngine;

namespace AdmobAdLib
{
    internal static class AdmobPlugin
    {
    }
}

public static class AdController
{
    private static bool _videoReady;

    public static bool isMainmenu;

    public static void Cache() { Debug.Log("AdController: caching a video"); }

    public static bool VideoExist() { return _videoReady; }

    public static void ShowVideoAd() { Debug.Log("AdController: showing the video ad"); }

    /// <summary>For tests: the ad network has a video ready, or not.</summary>
    public static void SetVideoReady(bool ready) { _videoReady = ready; }
}
