/*
 * Builds localized tile text and broadcasts it through the static OnChangeTile event; with no
 * subscriber the update is dropped.
 */
using System;
using UnityEngine;

public class WPTools : MonoBehaviour
{
    public static event Action<string, string, string> OnChangeTile;

    public static void ChangeTile(string title, string story, string side)
    {
        if (OnChangeTile != null)
        {
            OnChangeTile(title, story, side);
        }
    }

    public static void UpdateTile(float urgentPercent, float sidePercent)
    {
        string title = GlobalSettings.Localization["tile-title"];
        // The percentage is truncated, not rounded: 0.456 gives 45%.
        string story = GlobalSettings.Localization["tile-story"] + " " + (int)(urgentPercent * 100) + "%";
        string side = GlobalSettings.Localization["tile-side"] + " " + (int)(sidePercent * 100) + "%";
        ChangeTile(title, story, side);
    }
}
