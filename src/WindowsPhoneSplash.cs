/*
 * Passes lock-screen calls to device code through delegates that InitializeOnDevice stores. Until
 * it runs, each call does nothing and IsLockScreenProvider returns false. InitializeInGame
 * separately loads the localized rejection message and needs GlobalSettings.Localization to be
 * ready.
 */
using System;
using UnityEngine;

public static class WindowsPhoneSplash
{
    private static Func<bool> _isLockScreenProvider = null;
    private static Action _setLockScreenProvider;
    private static Action<string> _assignLockScreen;

    public static string UserRejectedDescription { get; private set; }

    public static bool IsLockScreenProvider
    {
        get
        {
            if (_isLockScreenProvider != null)
            {
                return _isLockScreenProvider();
            }

            return false;
        }
    }

    public static void SetLockScreenProvider()
    {
        if (_setLockScreenProvider != null)
        {
            _setLockScreenProvider();
        }
    }

    public static void AssignLockScreen(LockImage image)
    {
        // Builds the asset name from the enum, e.g. LockImage.Botanist becomes lock_botanist.
        string img = ("Lock_" + image).ToLower();
        if (_assignLockScreen != null)
        {
            _assignLockScreen(img);
        }
    }

    public static void InitializeInGame()
    {
        UserRejectedDescription = GlobalSettings.Localization["user-rejected-lock-screen"];
    }

    public static void InitializeOnDevice( Func<bool> isLockScreenProvider, Action setLockScreenprovider, Action<string> assignLockScreen )
    {
        // Passing null for any delegate turns that call back into a no-op.
        _isLockScreenProvider = isLockScreenProvider;
        _setLockScreenProvider = setLockScreenprovider;
        _assignLockScreen = assignLockScreen;
    }
}
