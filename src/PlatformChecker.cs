/*
 * True only when Application.platform reports RuntimePlatform.WP8Player.
 */
using UnityEngine;

public static class PlatformChecker
{
    public static bool wp8platform
    {
        get { return Application.platform == RuntimePlatform.WP8Player; }
    }
}
