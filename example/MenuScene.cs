/*
 * Builds the menu scene in code, the way a scene file would hold it. First comes a persistent
 * group with the splash screen, its dialog, the music and the pause. Then the analytics and server
 * objects are added at top level, and finally a UI root with the menu, the news line and the
 * registration. Build calls BuildMenu and BuildRegistration, which use Button and Font. Each group
 * is made while its root is inactive and switched on at the end, so every Awake in it runs after
 * all fields and cross references are set.
 */
using System.Linq;
using UnityEngine;

/// <summary>The menu scene: the persistent splash and music, the menu, the news line, the pause and the registration.</summary>
public static class MenuScene
{
    public static void Build()
    {
        var persistant = Compose.Object("Persistant");
        // Keeping Persistant inactive while it fills delays Awake on every object under it,
        // because Unity runs Awake only for objects active in the hierarchy; Persistant.Awake then
        // finds _splash and _music already set.
        persistant.SetActive(false);
        // Splash starts fully visible and Dialog hidden; both come back as their TweenAlpha, which
        // SplashScreen takes as _tween and _dialogtween.
        var splash = Compose.Panel("Splash", persistant, true);
        var dialog = Compose.Panel("Dialog", persistant, false);
        // The load screen prefab gets a sprite and becomes the only entry of LoadScreens.
        var loadScreen = Host.Prefab("LoadScreen");
        Compose.Add<UISprite>(loadScreen);
        // All SplashScreen fields are given in one Add call, so they are in place before it wakes;
        // the camera sits on its own object under Persistant, the news label and loader point
        // under Splash, and the header, text, OK and Resume under Dialog, while Dark starts
        // hidden.
        var splashScreen = Compose.Add<SplashScreen>(splash.gameObject,
            "_camera", Compose.Add<Camera>(Compose.Object("SplashCamera", persistant)),
            "HintsCount", 3,
            "DailyNews", Compose.Label("DailyNews", splash.gameObject, string.Empty),
            "LoadScreens", new[] { loadScreen.transform },
            "LoaderPoint", Compose.Object("LoaderPoint", splash.gameObject),
            "_tween", splash,
            "_darktween", Compose.Panel("Dark", persistant, false),
            "_dialogtween", dialog,
            "_dialogheader", Compose.Label("DialogHeader", dialog.gameObject, string.Empty),
            "_dialogmainlabel", Compose.Label("DialogLabel", dialog.gameObject, string.Empty),
            "_okbutton", Compose.Label("OkButton", dialog.gameObject, "OK").gameObject,
            "_resumebutton", Compose.Label("ResumeButton", dialog.gameObject, "Resume").gameObject);
        var music = Compose.Object("Music", persistant);
        // The AudioSource shares the Music object with MusicPlayer; both clips are made in code
        // with only a name to tell them apart.
        var musicPlayer = Compose.Add<MusicPlayer>(music, "_source", Compose.Add<AudioSource>(music),
            "_menuMusic", new AudioClip { name = "menu-theme" }, "_battleMusic", new AudioClip { name = "battle-theme" });
        // GamePause gets its own object and no fields.
        Compose.Add<GamePause>(Compose.Object("GamePause", persistant));
        // Persistant is added last, once splashScreen and musicPlayer exist to be passed in.
        Compose.Add<Persistant>(persistant, "_splash", splashScreen, "_music", musicPlayer);
        // Switching the group on runs the delayed Awake calls in one go.
        persistant.SetActive(true);

        // These two stay outside both roots, so each wakes as soon as Compose.Add switches its
        // object back on.
        Compose.Add<GoogleAnalyticsV4>(Compose.Object("GoogleAnalytics"));
        Compose.Add<Server>(Compose.Object("Server"));

        var root = Compose.Object("UI Root");
        // Same pattern as Persistant: nothing under UI Root wakes until it is switched on at the
        // end of Build.
        root.SetActive(false);
        BuildMenu(root);
        // The news line is a label with an Animator beside it, and its ExtraLine component is
        // handed that same label as ExtraLineLabel.
        var extraLine = Compose.Label("ExtraLine", root, string.Empty);
        Compose.Add<Animator>(extraLine.gameObject);
        Compose.Add<ExtraLine>(extraLine.gameObject, "ExtraLineLabel", extraLine);
        BuildRegistration(root);
        root.SetActive(true);
    }

    /// <summary>
    /// The UIButton sits on the label's own object, so the button's name and its visible text
    /// belong to one object.
    /// </summary>
    private static UIButton Button(string name, GameObject parent, string text)
    {
        var label = Compose.Label(name, parent, text);
        return Compose.Add<UIButton>(label.gameObject);
    }

    /// <summary>
    /// Lays out the menu under MenuRoot with the main panel shown and every other panel hidden;
    /// buttons later code must reach are kept in locals and handed to MainMenuScreens or
    /// MenuLoader, the rest only exist in the scene.
    /// </summary>
    private static void BuildMenu(GameObject root)
    {
        var menuRoot = Compose.Object("MenuRoot", root);
        var main = Compose.Panel("MainMenuPanel", menuRoot, true);
        // Main and options buttons go into a UITable object under their panel, while play and
        // language buttons sit on the panel directly.
        var mainTable = Compose.Add<UITable>(Compose.Object("MainMenuTable", main.gameObject));
        Button("PlayButton", mainTable.gameObject, "Play");
        Button("OptionsButton", mainTable.gameObject, "Options");
        var extras = Button("ExtrasButton", mainTable.gameObject, "Extras");
        var chapters = Button("ChaptersButton", mainTable.gameObject, "Chapters");
        var rate = Button("RateButton", mainTable.gameObject, "Rate");
        var restore = Button("RestorePurchaiseButton", mainTable.gameObject, "Restore purchases");
        var readBooks = Button("ReadBooksButton", mainTable.gameObject, "Read the books");
        var play = Compose.Panel("PlayPanel", menuRoot, false);
        Button("NewGameButton", play.gameObject, "New game");
        var continueGame = Button("ContinueGameButton", play.gameObject, "Continue");
        Button("TutorialButton", play.gameObject, "Tutorial");
        var options = Compose.Panel("OptionsPanel", menuRoot, false);
        var optionsTable = Compose.Add<UITable>(Compose.Object("OptionsMenuTable", options.gameObject));
        Button("LanguageButton", optionsTable.gameObject, "Language");
        var language = Compose.Panel("ChangeLanguagePanel", menuRoot, false);
        Button("EnglishButton", language.gameObject, "English");
        Button("RussianButton", language.gameObject, "Русский");
        var polish = Button("PolishLangButton", language.gameObject, "Polski");
        // The six other panels are keyed by their object names, so every lookup below must spell a
        // name exactly as in this array, e.g. LoadMenuPannel; a repeated name would make
        // ToDictionary throw.
        var tweens = new[] { "InfoPanel", "ConfurmationPanel", "BookstorePanel", "ExtrasPanel", "LoadMenuPannel", "TutorialLoadPanel" }
            .ToDictionary(n => n, n => Compose.Panel(n, menuRoot, false));
        // The logo gets a sprite and its own alpha tween sampled to 1, so it starts visible like
        // MainMenuPanel, but it has no UIPanel.
        var logo = Compose.Object("Logo", menuRoot);
        Compose.Add<UISprite>(logo);
        var logoTween = Compose.Add<TweenAlpha>(logo, "duration", 0.3f);
        logoTween.Sample(1, true);
        var stars = Compose.Add<UISprite>(Compose.Object("ExtraStars", extras.gameObject));
        // Each tween and panel pair points at one object, e.g. InfoTween and InfoPanel both come
        // from tweens["InfoPanel"] and PlayMenuTween and PlayPanel from play.
        var screens = new MainMenuScreens
        {
            RateButton = rate, RestorePurchaiseButton = restore, ExtrasButton = extras, ChaptersButton = chapters,
            ContinueGameButton = continueGame, ExtraStars = stars, MainMenuTable = mainTable, OptionsMenuTable = optionsTable,
            TutorialLoadMenuTween = tweens["TutorialLoadPanel"], ChangeLanguageMenu = language, LoadMenuTween = tweens["LoadMenuPannel"],
            InfoTween = tweens["InfoPanel"], ConfurmationWindow = tweens["ConfurmationPanel"], PlayMenuTween = play,
            OptionsMenu = options, MainMenu = main, BookstoreMenu = tweens["BookstorePanel"], ExtrasMenu = tweens["ExtrasPanel"],
            LogoTween = logoTween,
            TutorialLoadPanel = tweens["TutorialLoadPanel"].GetComponent<UIPanel>(), InfoPanel = tweens["InfoPanel"].GetComponent<UIPanel>(),
            ConfurmationPanel = tweens["ConfurmationPanel"].GetComponent<UIPanel>(), OptionsPanel = options.GetComponent<UIPanel>(),
            BookstorePanel = tweens["BookstorePanel"].GetComponent<UIPanel>(), ExtrasPanel = tweens["ExtrasPanel"].GetComponent<UIPanel>(),
            LoadMenuPannel = tweens["LoadMenuPannel"].GetComponent<UIPanel>(), ChangeLanguagePanel = language.GetComponent<UIPanel>(),
            PlayPanel = play.GetComponent<UIPanel>(), MainMenuPanel = main.GetComponent<UIPanel>()
        };
        // MenuLoader gets its own Menu object under UI Root, along with the screens, MenuRoot,
        // three font objects and the Polish and read books buttons as GameObjects.
        Compose.Add<MenuLoader>(Compose.Object("Menu", root),
            "_tabletScreens", screens, "_menuRoot", menuRoot,
            "MainFont", Font("MainFont", root, "main"), "EngRusFont", Font("EngRusFont", root, "cyrillic"), "PolishFont", Font("PolishFont", root, "polish"),
            "PolishLangButton", polish.gameObject, "ReadBooksButton", readBooks.gameObject);
    }

    /// <summary>
    /// Puts a UIFont on a new object and its atlas on a child named after the atlas, so "cyrillic"
    /// gives cyrillic-atlas under EngRusFont; the GameObject, not the UIFont, is returned and
    /// passed on.
    /// </summary>
    private static GameObject Font(string name, GameObject root, string atlas)
    {
        var go = Compose.Object(name, root);
        var font = Compose.Add<UIFont>(go);
        font.atlas = Compose.Add<UIAtlas>(Compose.Object(atlas + "-atlas", go));
        font.bmFont = new BMFont();
        return go;
    }

    /// <summary>
    /// Adds the registration panel, shown from the start, and a separate Registration object that
    /// receives the panel's parts as fields.
    /// </summary>
    private static void BuildRegistration(GameObject root)
    {
        var panel = Compose.Panel("RegistrationPanel", root, true);
        var dialog = Compose.Object("ConfirmAndErrorDialog", panel.gameObject);
        // The error dialog starts inactive, which also keeps its label out of PrintScreen's
        // output.
        dialog.SetActive(false);
        // Of the two mail checkboxes only the unchecked one starts active; both are handed over as
        // GameObjects.
        var canUse = Compose.Label("CheckerCanUseMail", panel.gameObject, "[x] send me mail").gameObject;
        canUse.SetActive(false);
        Compose.Add<Registration>(Compose.Object("Registration", root),
            "RegistrationPanel", panel.gameObject,
            "Name", Compose.Label("Name", panel.gameObject, "Name"),
            "Password", Compose.Label("Password", panel.gameObject, "Password"),
            "Email", Compose.Label("Email", panel.gameObject, "E-mail"),
            "CheckerCanUseMail", canUse,
            "CheckerCantUseMail", Compose.Label("CheckerCantUseMail", panel.gameObject, "[ ] send me mail").gameObject,
            "ConfirmAndErrorDialog", dialog,
            "ConfirmAndErrorLabel", Compose.Label("ConfirmAndErrorLabel", dialog, string.Empty));
    }
}
