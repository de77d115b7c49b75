/*
 * Tracks which lock-screen images the player has unlocked, storing each image's status in
 * PlayerPrefs under its lowercased enum name. ProceedQuest maps a finished quest to its image and
 * marks it New. SetImageStatus only ever raises a status, so an image already past New is not set
 * back. AnyNewImages scans only images reachable from QuestToImages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LockScreenDataBase {

    /// <summary>
    /// Keys match ignoring case, and ProceedQuest lowercases the name anyway, so mixed-case keys
    /// such as Redz_3 still match.
    /// </summary>
    public static Dictionary<string, LockImage> QuestToImages = new Dictionary<string, LockImage>(StringComparer.OrdinalIgnoreCase)
    {
        {"find_sciencer", LockImage.Botanist},
        {"help_pechatniki", LockImage.Engineer},
        {"Redz_3", LockImage.Machinegunner},
        {"Reich_3", LockImage.Poison},
        {"help_polis3", LockImage.Spy},
        {"help_trockist_5", LockImage.Mage},
        {"help_arbat_2", LockImage.Moro},
        {"ganza_3", LockImage.Syringe},
        {"molodegnaya", LockImage.Librarian},
        {"help_bauman", LockImage.Shocker},
        {"help_pavelec", LockImage.Mutant},
        {"kill_on_novogireevo", LockImage.Rat},
        {"find_trockist", LockImage.Sniper}
    };

    public static void SetStartImages()
    {
        // Fog and Knife are not values in QuestToImages, so AnyNewImages does not see their New
        // status.
        SetImageStatus(LockImage.Fog, ImageStatus.New);
        SetImageStatus(LockImage.Knife, ImageStatus.New);
    }

    public static bool AnyNewImages()
    {
        foreach (var pair in QuestToImages)
        {
            var status = GetImageStatus(pair.Value);
            if (status == ImageStatus.New)
            {
                return true;
            }
        }

        return false;
    }

    public static void ProceedQuest(string questName)
    {
        // A null name throws here, and a name with no entry is ignored.
        questName = questName.ToLower();
        if (QuestToImages.ContainsKey(questName))
        {
            var image = QuestToImages[questName];
            SetImageStatus(image, ImageStatus.New);
        }
    }
    public static ImageStatus GetImageStatus(LockImage image)
    {
        // An image never stored reads as 0, so the ImageStatus member with value 0 is its status.
        return (ImageStatus)PlayerPrefs.GetInt(image.ToString().ToLower(), 0);
    }

    public static void SetImageStatus(LockImage image, ImageStatus status)
    {
        var currentStatus = GetImageStatus(image);
        // Uses the enum's numeric order: a stored 2 with a new status of 1 leaves 2 in place.
        if (currentStatus < status)
        {
            PlayerPrefs.SetInt(image.ToString().ToLower(), (int)status);
        }
    }
}
