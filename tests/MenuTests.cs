/*
 * Drives the main menu scene through the Scene and Host helpers and checks the resulting UI, saved
 * data, loaded level, store calls and splash panels. Each test first builds the menu with
 * Scene.Menu, sometimes for a given platform or with a setup callback that runs before the build.
 * It then sends messages to named objects, advances time with Host.Frame or Host.Run, and polls
 * with Scene.Until until a condition holds. Global switches such as Screen.width,
 * Constants.IsPolishVersion, Constants.IsSamsung and SystemInfo.systemMemorySize are changed
 * inside try blocks and reset in finally, so later tests see the defaults.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts.PurchaseManager;
using UnityEngine;
using Xunit;

public unsafe class MenuTests
{
    /// <summary>
    /// Finds a UIPanel by object name; the tests read its alpha to tell whether the panel is fully
    /// shown (1) or hidden (0).
    /// </summary>
    private static UIPanel Panel(string name) { return Scene.Find<UIPanel>(name); }

    /// <summary>
    /// Save file in a test-only temp folder; the tests create it, and they expect the menu to
    /// delete it when its version does not match.
    /// </summary>
    private static string SavePath { get { return Path.Combine(Path.GetTempPath(), "game-tests", "save.dat"); } }

    /// <summary>
    /// Writes the version as the first line and a body line after it, so Save("1") produces
    /// "1\nsaved game".
    /// </summary>
    private static void Save(string version)
    {
        // The folder is created first because File.WriteAllText does not create missing
        // directories.
        Directory.CreateDirectory(Path.GetDirectoryName(SavePath));
        File.WriteAllText(SavePath, version + "\nsaved game");
    }

    [Fact]
    public void StartWithoutASaveDisablesContinueAndHidesTheSplash()
    {
        // Removes any save left by an earlier test, so Continue has nothing to load.
        if (File.Exists(SavePath)) File.Delete(SavePath);
        Scene.Menu();
        Assert.False(Scene.Find<UIButton>("ContinueGameButton").isEnabled);
        Assert.False(Scene.Find<UIButton>("ExtrasButton").gameObject.activeSelf);
        Assert.True(Scene.Find<UIButton>("RestorePurchaiseButton").gameObject.activeSelf);
        Assert.Equal(ImageStatus.New, LockScreenDataBase.GetImageStatus(LockImage.Knife));
        Assert.Equal(1f, GameObject.Find("MenuRoot").transform.localScale.x);
        // Until polls the condition and the test asserts on its result, so the test fails if the
        // splash never reports that it has closed.
        Assert.True(Scene.Until(() => Persistant.Splash.SplashClosed));
        Assert.Equal(0, Panel("Splash").alpha);
        // Checks that Show after Hide leaves the splash open even after Delay plus 0.1 s has
        // passed.
        Persistant.Splash.Hide();
        Persistant.Splash.Show();
        Host.Run(Persistant.Splash.Delay + 0.1f);
        Assert.False(Persistant.Splash.SplashClosed);
    }

    [Fact]
    public void StartKeepsASaveOfThisVersionOnly()
    {
        // A save whose first line is "1" enables Continue; a save whose first line is "0" disables
        // it and is removed from disk.
        Save("1");
        Scene.Menu();
        Assert.True(Scene.Find<UIButton>("ContinueGameButton").isEnabled);
        Save("0");
        Scene.Menu();
        Assert.False(Scene.Find<UIButton>("ContinueGameButton").isEnabled);
        Assert.False(File.Exists(SavePath));
    }

    [Fact]
    public void StartOnAPhoneWp8ScalesTheMenuAndShowsExtras()
    {
        // The width is reset to 1280 in finally even if Menu throws, so other tests keep the
        // default screen.
        Screen.width = 800;
        try { Scene.Menu(RuntimePlatform.WP8Player); }
        finally { Screen.width = 1280; }
        // Compared to 3 decimal places because the scale is a float result.
        Assert.Equal(0.8f, GameObject.Find("MenuRoot").transform.localScale.x, 3);
        Assert.True(Scene.Find<UIButton>("ExtrasButton").gameObject.activeSelf);
        Assert.False(Scene.Find<UIButton>("RestorePurchaiseButton").gameObject.activeSelf);
        // ExtraStars appears only when the quest is proceeded in the setup callback, which runs
        // before the menu builds.
        Assert.False(Scene.Named("ExtraStars").activeSelf);
        Scene.Menu(RuntimePlatform.WP8Player, () => LockScreenDataBase.ProceedQuest("help_bauman"));
        Assert.True(Scene.Named("ExtraStars").activeSelf);
    }

    [Fact]
    public void StoreReadyRestoresPurchasesExceptOnIPhone()
    {
        Scene.Menu();
        // One frame lets the menu start before the store is initialised, so the restore counted
        // next comes from Initialise.
        Host.Frame(0.02f);
        var before = Unibiller.RestoreRequests;
        Unibiller.Initialise();
        Host.Frame(0.02f);
        Assert.Equal(before + 1, Unibiller.RestoreRequests);
        // On iPhone a second Initialise must not request another restore, so the count stays at
        // before + 1.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Unibiller.Initialise();
        Host.Frame(0.02f);
        Assert.Equal(before + 1, Unibiller.RestoreRequests);
    }

    [Theory]
    [InlineData(RuntimePlatform.WindowsEditor, false, typeof(EditorPurchaseManagerInstance))]
    [InlineData(RuntimePlatform.Android, false, typeof(UnibillPurchaseManagerInstance))]
    [InlineData(RuntimePlatform.IPhonePlayer, true, typeof(UnibillPolishPurchaseManager))]
    [InlineData(RuntimePlatform.WP8Player, false, typeof(UnibillWP8PurchaseManagerInstance))]
    [InlineData(RuntimePlatform.MetroPlayerARM, false, typeof(UnibillPurchaseManagerInstance))]
    public void RestorePurchasesGoesThroughThePlatformsStore(RuntimePlatform platform, bool polish, Type manager)
    {
        Scene.Menu(platform);
        Constants.IsPolishVersion = polish;
        // Calls PurchaseManager's static constructor again through a function pointer to its type
        // initializer. This makes Instance be chosen anew for the platform set by Scene.Menu and
        // the polish flag set just above. For example, IPhonePlayer with polish true must give
        // UnibillPolishPurchaseManager.
        try { ((delegate*<void>)typeof(PurchaseManager).TypeInitializer.MethodHandle.GetFunctionPointer())(); }
        finally { Constants.IsPolishVersion = false; }
        Assert.IsType(manager, PurchaseManager.Instance);
        var before = Unibiller.RestoreRequests;
        // Every platform's store must forward exactly one restore request and log that there is
        // nothing to restore.
        var log = Scene.Capture(() => Host.Send(GameObject.Find("Menu"), "RestorePurchases"));
        Assert.Equal(before + 1, Unibiller.RestoreRequests);
        Assert.Contains("no transactions to restore", log);
        // With IsSamsung set, RestorePurchases sends no further request, so the count does not
        // change.
        Constants.IsSamsung = true;
        try { Host.Send(GameObject.Find("Menu"), "RestorePurchases"); }
        finally { Constants.IsSamsung = false; }
        Assert.Equal(before + 1, Unibiller.RestoreRequests);
    }

    [Fact]
    public void NewGameShowsTheSplashThenLoadsTheCampaignAndItsLevel()
    {
        Scene.Menu();
        // A nonzero index is set first so the assert below shows that TryStartNewGame resets it to
        // 0.
        MenuLoader.CampaignIndex = 1;
        Host.Send(GameObject.Find("Menu"), "TryStartNewGame");
        Assert.Equal(0, MenuLoader.CampaignIndex);
        Assert.True(VideoController.start1video);
        Assert.DoesNotContain("metro_helper_tip", Scene.Find<UILabel>("DailyNews").text);
        // The load screen appears while Menu is still the loaded level; the switch to motionVideo
        // comes later, so the test waits for it.
        Assert.NotNull(GameObject.Find("LoadScreen"));
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(Scene.Until(() => Application.loadedLevelName == "motionVideo"));
        Assert.Equal(4, GameCore.DataBase.Buildings.Count());
        Assert.Null(GameObject.Find("Menu"));
        Assert.NotNull(Persistant.Splash);

        // With IntroComplite stored before the menu builds, a new game skips the video level and
        // goes straight to map.
        Scene.Menu(before: () => PlayerPrefs.SetInt("IntroComplite", 1));
        Host.Send(GameObject.Find("Menu"), "TryStartNewGame");
        Assert.True(Scene.Until(() => Application.loadedLevelName == "map"));
    }

    [Fact]
    public void TutorialStartsOnTheFirstRunAndOffersTheLoadPanelLater()
    {
        Scene.Menu();
        // Starts from a nonzero count so the assert shows that StartTutorial resets it to 0 and
        // sets campaign index 1.
        GlobalTutorial.tutorialcount = 5;
        Host.Send(GameObject.Find("Menu"), "StartTutorial");
        Assert.Equal(new[] { 1, 0 }, new[] { MenuLoader.CampaignIndex, GlobalTutorial.tutorialcount });
        Assert.True(Scene.Until(() => Application.loadedLevelName == "motionVideo"));
        Assert.Equal("tutorial", GameCore.DataBase.Squads.Single().SysName);

        // Once TutorialStart is stored, StartTutorial stays in Menu and fades in TutorialLoadPanel
        // instead.
        Scene.Menu(before: () => PlayerPrefs.SetInt("TutorialStart", 1));
        Host.Send(GameObject.Find("Menu"), "StartTutorial");
        Assert.True(Scene.Until(() => Panel("TutorialLoadPanel").alpha == 1));
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void BackKeyClosesTheTopFullyShownPanelAndQuitsFromTheMainMenu()
    {
        Scene.Menu();
        Host.Send(GameObject.Find("Menu"), "OpenLanguageMenu");
        Assert.True(Scene.Until(() => Panel("ChangeLanguagePanel").alpha == 1));
        // Return closes the language panel and goes back to Options. Escape then closes Options. A
        // second Escape with no panel shown requests a quit after one frame.
        Host.Press(KeyCode.Return);
        Assert.True(Scene.Until(() => Panel("OptionsPanel").alpha == 1 && Panel("ChangeLanguagePanel").alpha == 0));
        Host.Press(KeyCode.Escape);
        Assert.True(Scene.Until(() => Panel("OptionsPanel").alpha == 0));
        Assert.False(Host.QuitRequested);
        Host.Press(KeyCode.Escape);
        Host.Frame(0.02f);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void ContinueOpensTheLoadMenu()
    {
        Scene.Menu();
        Host.Send(GameObject.Find("Menu"), "ContinueGame");
        Assert.True(Scene.Until(() => Panel("LoadMenuPannel").alpha == 1));
        // Escape from the load menu returns to PlayPanel instead of quitting.
        Host.Press(KeyCode.Escape);
        Assert.True(Scene.Until(() => Panel("LoadMenuPannel").alpha == 0 && Panel("PlayPanel").alpha == 1));
    }

    [Fact]
    public void LanguageSwapsTheFontAndStaysChosen()
    {
        Scene.Menu();
        // Choosing Polish switches MainFont to the polish atlas, and that choice survives a
        // rebuild of the menu; Russian switches to the cyrillic atlas.
        Host.Send(GameObject.Find("Menu"), "SetLocalizationPolish");
        Assert.Same(GameObject.Find("polish-atlas").GetComponent<UIAtlas>(), Scene.Find<UIFont>("MainFont").atlas);
        Assert.Equal("Pauza", GlobalSettings.Localization["ui-errordialog-header-pause"]);
        Scene.Menu();
        Assert.Same(GameObject.Find("polish-atlas").GetComponent<UIAtlas>(), Scene.Find<UIFont>("MainFont").atlas);
        Host.Send(GameObject.Find("Menu"), "SetLocalizationRussian");
        Assert.Same(GameObject.Find("cyrillic-atlas").GetComponent<UIAtlas>(), Scene.Find<UIFont>("MainFont").atlas);
        Assert.Equal(GameLocalization.Language.Rus, GlobalSettings.Localization.CurrentLanguage);
        Host.Send(GameObject.Find("Menu"), "SetLocalizationEnglish");
        Assert.Equal("Pause", GlobalSettings.Localization["ui-errordialog-header-pause"]);
    }

    [Fact]
    public void LinksRatingAndMusicFollowTheFlagsAndPlatform()
    {
        Scene.Menu(RuntimePlatform.Android);
        var menu = GameObject.Find("Menu");
        var log = Scene.Capture(() =>
        {
            // On Android, three of these six calls must open a URL; rating goes through UniRate,
            // and PlayBattleMusic changes the music clip.
            foreach (var method in new[] { "OpenPrivacy", "OpenMetroBooks", "OpenMetroSite", "OpenMetroSocial", "OnRatePush", "PlayBattleMusic" })
                Host.Send(menu, method);
        });
        Assert.Equal(3, log.Split('\n').Count(l => l.StartsWith("OpenURL")));
        Assert.Contains("OpenURL http://vk.com/metro2033wars", log);
        Assert.Contains("UniRate", log);
        Assert.Equal("battle-theme", Scene.Find<AudioSource>("Music").clip.name);
        // With the polish flag set, the books and social links open different addresses, checked
        // below, and PlayMenuMusic brings back the menu theme.
        Constants.IsPolishVersion = true;
        try { log = Scene.Capture(() => { Host.Send(menu, "OpenMetroBooks"); Host.Send(menu, "OpenMetroSocial"); Host.Send(menu, "PlayMenuMusic"); }); }
        finally { Constants.IsPolishVersion = false; }
        Assert.Contains("OpenURL http://bit.ly/1GMkaGm", log);
        Assert.Contains("OpenURL http://www.facebook.com/Metro2033wars", log);
        Assert.Equal("menu-theme", Scene.Find<AudioSource>("Music").clip.name);
    }

    [Fact]
    public void DialogCallbackRunsOnceAndTheDarkAndInstantSwitchesWork()
    {
        Scene.Menu();
        var calls = 0;
        Persistant.Splash.ShowDialog("Header", "Text", "Fine", () => calls++);
        Assert.True(Scene.Until(() => Panel("Dialog").alpha == 1));
        // Header, text and button label must land in DialogHeader, DialogLabel and OkButton, in
        // that order.
        Assert.Equal(new[] { "Header", "Text", "Fine" }, new[] { "DialogHeader", "DialogLabel", "OkButton" }.Select(n => Scene.Find<UILabel>(n).text));
        Assert.False(Scene.Named("ResumeButton").activeSelf);
        // Hiding twice must still run the callback only once.
        Persistant.Splash.HideDialog();
        Persistant.Splash.HideDialog();
        Assert.Equal(1, calls);
        Assert.True(Scene.Until(() => Panel("Dialog").alpha == 0));
        Persistant.Splash.ShowDark();
        Assert.True(Scene.Until(() => Panel("Dark").alpha == 1));
        Persistant.Splash.HideDark();
        Assert.True(Scene.Until(() => Panel("Dark").alpha == 0));
        // The instant variants set alpha without fading, so no Until is needed; HideInstant also
        // deactivates SplashCamera.
        Persistant.Splash.HideInstant();
        Assert.Equal(0, Panel("Splash").alpha);
        Assert.False(Scene.Named("SplashCamera").activeSelf);
        Persistant.Splash.ShowInstant();
        Assert.Equal(1, Panel("Splash").alpha);
    }

    [Theory]
    [InlineData(2048, "map", false)]
    [InlineData(512, "battle-1", true)]
    public void Wp8PauseShowsTheDialogOnTheNextUpdateOrQuitsASmallBattle(int memory, string level, bool quits)
    {
        // On WP8, a pause on map with 2048 MB shows the Pause dialog, while a pause in battle-1
        // with 512 MB requests a quit.
        Scene.Menu(RuntimePlatform.WP8Player);
        // A pause in the menu itself leaves the dialog header empty after one frame.
        Host.Pause(true);
        Host.Frame(0.02f);
        Assert.Equal(string.Empty, Scene.Find<UILabel>("DialogHeader").text);
        // The memory size is reset to 2048 in finally so other tests see the default.
        SystemInfo.systemMemorySize = memory;
        try
        {
            Application.LoadLevel(level);
            Host.Pause(true);
            Host.Frame(0.02f);
        }
        finally { SystemInfo.systemMemorySize = 2048; }
        Assert.Equal(quits, Host.QuitRequested);
        Assert.Equal(quits ? string.Empty : "Pause", Scene.Find<UILabel>("DialogHeader").text);
        // After a quit there is no dialog to resume.
        if (quits) return;
        Assert.True(Scene.Named("ResumeButton").activeSelf);
        // Resume on GamePause sets the analytics return flag and fades the dialog out.
        Host.Send(GameObject.Find("GamePause"), "Resume");
        Assert.True(GoogleAnalytics.playerbacktogame);
        Assert.True(Scene.Until(() => Panel("Dialog").alpha == 0));
    }
}
