/*
 * Covers platform helpers outside the menu flow: lock-screen images and their quest unlocks, the
 * phone lock-screen and tile bridges, the Android id check, analytics logging, Response completion
 * and the Singleton base. The constructor resets the host and selects English localization; xUnit
 * creates a new instance for each test, so every test starts from that state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlatformTests
{
    public PlatformTests()
    {
        Host.Reset();
        GlobalSettings.SetLocalization(GameLocalization.Language.En);
    }

    [Fact]
    public void LockImagesUnlockByQuestWhateverTheCaseAndNeverGoBack()
    {
        // Fog starts as New, yet AnyNewImages is false until a quest unlocks an image; for
        // example, REDZ_3 makes Machinegunner New.
        LockScreenDataBase.SetStartImages();
        Assert.Equal(ImageStatus.New, LockScreenDataBase.GetImageStatus(LockImage.Fog));
        Assert.False(LockScreenDataBase.AnyNewImages());
        LockScreenDataBase.ProceedQuest("REDZ_3");
        Assert.Equal(ImageStatus.New, LockScreenDataBase.GetImageStatus(LockImage.Machinegunner));
        Assert.True(LockScreenDataBase.AnyNewImages());
        // An unknown quest name is ignored, and proceeding kill_on_novogireevo leaves the stored
        // rat value at 2.
        LockScreenDataBase.ProceedQuest("no_such_quest");
        PlayerPrefs.SetInt("rat", 2);
        LockScreenDataBase.ProceedQuest("kill_on_novogireevo");
        Assert.Equal(2, PlayerPrefs.GetInt("rat"));
    }

    [Fact]
    public void LockScreenReachesTheDeviceOnlyOnceItsCallbacksAreGiven()
    {
        // Before InitializeOnDevice, the provider and assign calls do nothing; afterwards they
        // reach the callbacks, producing provider and then lock_botanist.
        Assert.False(WindowsPhoneSplash.IsLockScreenProvider);
        WindowsPhoneSplash.SetLockScreenProvider();
        WindowsPhoneSplash.AssignLockScreen(LockImage.Botanist);
        var calls = new List<string>();
        WindowsPhoneSplash.InitializeOnDevice(() => true, () => calls.Add("provider"), calls.Add);
        Assert.True(WindowsPhoneSplash.IsLockScreenProvider);
        WindowsPhoneSplash.SetLockScreenProvider();
        WindowsPhoneSplash.AssignLockScreen(LockImage.Botanist);
        Assert.Equal(new[] { "provider", "lock_botanist" }, calls);
        // InitializeInGame fills in the English rejection text.
        WindowsPhoneSplash.InitializeInGame();
        Assert.Equal("The lock screen was not changed.", WindowsPhoneSplash.UserRejectedDescription);
    }

    [Fact]
    public void TileShowsLocalizedTextsWithWholePercents()
    {
        string[] tile = null;
        System.Action<string, string, string> handler = (title, story, side) => tile = new[] { title, story, side };
        WPTools.OnChangeTile += handler;
        // 0.999 shows as 99% and 0.5 as 50%, so the percentages are cut off rather than rounded;
        // the handler is removed in finally.
        try { WPTools.UpdateTile(0.999f, 0.5f); }
        finally { WPTools.OnChangeTile -= handler; }
        Assert.Equal(new[] { "Campaign", "Story 99%", "Side quests 50%" }, tile);
    }

    [Theory]
    [InlineData("9774D56D682E549C", false)]
    [InlineData(null, true)]
    public void AndroidIdIsValidOnlyWhenListedOrAbsent(string deviceId, bool valid)
    {
        // The listed id is reported invalid and a missing id valid; the previous id is restored
        // afterwards.
        var device = AndroidJavaObject.AndroidId;
        AndroidJavaObject.AndroidId = deviceId;
        try
        {
            Compose.Add<AndroidIdChecker>(Compose.Object("Checker"));
            // One frame lets the checker run.
            Host.Frame(0.02f);
        }
        finally { AndroidJavaObject.AndroidId = device; }
        Assert.Equal(valid, AndroidIdChecker.Valid);
    }

    [Fact]
    public void AnalyticsEventsReachFlurry()
    {
        // Both overloads log the event name, its parameters and the timed flag.
        var log = Scene.Capture(() =>
        {
            AnalyticsLogger.LogEvent("hire", new[] { "rat" });
            AnalyticsLogger.LogEvent("build", new Dictionary<string, string> { { "building", "farm" } }, true, true);
        });
        Assert.Contains("Flurry: hire [rat] timed=False", log);
        Assert.Contains("Flurry: build [building=farm] timed=True", log);
    }

    [Fact]
    public void ResponseIsDoneWithItsChildrenAndFiresOnDoneOnlyThen()
    {
        var fired = 0;
        var child = new Response();
        // IsDone stays false while a child is unfinished, and the null entry in Childs does not
        // block completion. OnDone fires once in total: assigning a new OnDone and setting IsDone
        // again afterwards does not run it a second time.
        var response = new Response { Childs = { child, null }, OnDone = () => fired++ };
        response.IsDone = true;
        Assert.False(response.IsDone);
        child.IsDone = true;
        Assert.True(response.IsDone);
        response.OnDone = () => fired++;
        response.IsDone = true;
        Assert.Equal(1, fired);
    }

    public class Probe : Singleton<Probe>
    {
    }

    [Fact]
    public void SingletonFindsTheScenesObjectOrMakesOneKeptAcrossLevels()
    {
        // With none in the scene, Instance creates one under SystemInternals and keeps it across
        // LoadLevel; after Reset, an object placed in the scene is returned instead.
        var made = Probe.Instance;
        Assert.Equal("SystemInternals", made.transform.parent.name);
        Application.LoadLevel("map");
        Assert.Same(made, Probe.Instance);
        Host.Reset();
        var placed = Compose.Add<Probe>(Compose.Object("Placed"));
        Assert.Same(placed, Probe.Instance);
        // LerpLimitless does not clamp t: t of 1.5 from 0 to 10 gives 15.
        Assert.Equal(new Vector3(15, 0, 0), Utilities.LerpLimitless(Vector3.zero, new Vector3(10, 0, 0), 1.5f));
    }
}
