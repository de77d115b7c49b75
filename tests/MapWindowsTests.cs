/*
 * Tests the map's windows on the stub engine: unit hire, squad exchange, diplomacy, widgets
 * delayed by windows and video-ad buttons. The constructor resets Host, builds the game core for
 * campaign 0, switches to English and creates a Windows object whose InterfaceManager receives the
 * _prefabs list; Window later adds each test's prefabs to that same list. MapCore.Map gets a human
 * player with 60 money and a MapGui with a panel. Tests open windows through ShowInterface, and
 * Last reads the last child of Windows.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapWindowsTests
{
    private readonly GameObject _windows;
    private readonly List<GameObject> _prefabs = new List<GameObject>();
    /// <summary>
    /// The nested initializer sets Money on the Player's existing Resources object instead of
    /// assigning a new one.
    /// </summary>
    private readonly Player _human = new Player { IsHuman = true, Resources = { Money = 60 } };

    public MapWindowsTests()
    {
        Host.Reset();
        MenuLoader.CampaignIndex = 0;
        GameCore.Create(0);
        GlobalSettings.SetLocalization(GameLocalization.Language.En);
        _windows = Compose.Object("Windows");
        MapCore.InterfaceManager = Compose.Add<InterfaceManager>(_windows, "_windows", _prefabs);
        var gui = Compose.Object("MapGui");
        MapCore.Map = new Map { HumanPlayer = _human, MapGui = Compose.Add<MapGui>(gui, "_panel", Compose.Add<UIPanel>(gui)) };
    }

    private GameObject Window(string name)
    {
        var go = Host.Prefab(name);
        _prefabs.Add(go);
        return go;
    }

    private T Open<T>() where T : BaseInterface
    {
        return MapCore.InterfaceManager.ShowInterface<T>(true);
    }

    private T Last<T>() where T : Component
    {
        // With no child this index is -1, and GetChild throws.
        return _windows.transform.GetChild(_windows.transform.childCount - 1).GetComponent<T>();
    }

    private static UnitData Unit(string name, bool canMove = true)
    {
        // The nested initializer sets CanMoveThisTurn on the unit's existing XmlData.
        return new UnitData { UnitOriginalData = GameCore.DataBase.Units[name], XmlData = { CanMoveThisTurn = canMove } };
    }

    private static Squad Squad(Player player, params UnitData[] units)
    {
        return new Squad { Player = player, Units = units.ToList() };
    }

    private void HireWindow()
    {
        var infoGo = Window("UnitInfo");
        Compose.Add<WindowUnitInfo>(infoGo, "_name", Compose.Label("InfoName", infoGo, ""), "_hireButton", Compose.Object("HireButton", infoGo));
        Window("CardShop");
        var row = Host.Prefab("Row");
        // The labels are made in the order name, cost, salary, after the portrait, which is why
        // the test reads children 1 to 3 as those texts.
        Compose.Add<StationUnitToHire>(row, "_portrait", Compose.Add<UISprite>(Compose.Object("Portrait", row)),
            "_name", Compose.Label("RowName", row, ""), "_cost", Compose.Label("Cost", row, ""), "_salary", Compose.Label("Salary", row, ""));
        var go = Window("UnitsHire");
        var premium = Compose.Object("Premium", go);
        // Premium starts inactive; Initialize shows it in campaign 0 and leaves it hidden in
        // campaign 1.
        premium.SetActive(false);
        Compose.Add<StationUnitsHire>(go, "_table", Compose.Add<UITable>(Compose.Object("Table", go)), "_original", row.GetComponent<StationUnitToHire>(), "Premium", premium);
    }

    private static List<StationUnitToHire> Rows(StationUnitsHire hire)
    {
        var table = hire.GetComponentInChildren<UITable>().transform;
        return Enumerable.Range(0, table.childCount).Select(i => table.GetChild(i).GetComponent<StationUnitToHire>()).ToList();
    }

    [Fact]
    public void HireListsRowsWithTheirErrorsAndHiresThroughTheUnitCardOfAFreshWindow()
    {
        HireWindow();
        var rat = Unit("rat");
        var stalker = Unit("stalker");
        var barracks = GameCore.DataBase.Buildings["barracks"].UnitsToHire;
        var hired = new List<UnitData>();
        var hire = Open<StationUnitsHire>();
        hire.UnitHire += hired.Add;
        hire.Initialize(new List<HireData> { new HireData { Unit = rat, HireInfo = barracks[0] }, new HireData { Unit = stalker, HireInfo = barracks[1] } }, Squad(_human));
        Assert.True(Scene.Named("Premium").activeSelf);
        var rows = Rows(hire);
        Assert.Equal(new[] { "Rat", "10", "2" }, new[] { 1, 2, 3 }.Select(i => rows[0].transform.GetChild(i).GetComponent<UILabel>().text));
        Assert.Empty(rows[0].Unit.Errors);
        // Errors are keys, and the reputation error carries the faction name after an asterisk.
        Assert.Equal(new[] { "no_money_for_unit_hire", "no_reputation_for_hire*Hanse" }, rows[1].Unit.Errors);

        rows[1].OnButtonClick();
        // Child 1 is the HireButton, after the InfoName label, so the card of a unit that has
        // errors hides it.
        Assert.False(Last<WindowUnitInfo>().transform.GetChild(1).gameObject.activeSelf);
        rows[0].OnButtonClick();
        var info = Last<WindowUnitInfo>();
        Assert.True(info.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal("Rat", info.GetComponentInChildren<UILabel>().text);
        info.OnHireClick();
        Assert.Equal(new[] { rat }, hired);
        // After the hire only one window is left under Windows.
        Assert.Equal(1, _windows.transform.childCount);

        var again = Open<StationUnitsHire>();
        again.Initialize(new List<HireData> { new HireData { Unit = stalker, HireInfo = barracks[1] } }, Squad(_human));
        // Reopening gives rows for the new list only and still a single window, so the earlier
        // rows do not carry over.
        Assert.Equal(new[] { stalker }, Rows(again).Select(r => r.Unit.Unit));
        Assert.Equal(1, _windows.transform.childCount);
    }

    [Fact]
    public void HireRefusesAFullSquadAndOpensTheCardShop()
    {
        HireWindow();
        var hire = Open<StationUnitsHire>();
        MenuLoader.CampaignIndex = 1;
        hire.Initialize(new List<HireData> { new HireData { Unit = Unit("rat"), HireInfo = GameCore.DataBase.Buildings["barracks"].UnitsToHire[0] } },
            Squad(_human, Enumerable.Range(0, Constants.MaxSquadCapacity).Select(i => Unit("rat")).ToArray()));
        Assert.False(Scene.Named("Premium").activeSelf);
        Assert.Equal(new[] { "no_more_space_in_squad" }, hire.GetComponentInChildren<StationUnitToHire>().Unit.Errors);
        hire.OnPremiumClick();
        Assert.NotNull(Scene.Named("CardShop"));
    }

    private StationSquadExchange ExchangeWindow()
    {
        var toggle = Host.Prefab("SquadToggle");
        var squadToggle = Compose.Add<SquadToggle>(toggle, "_icon", Compose.Add<UISprite>(toggle));
        // Changing the toggle calls ToggleChanged on its SquadToggle.
        Compose.Add<UIToggle>(toggle).onChange.Add(new EventDelegate(squadToggle, "ToggleChanged"));
        var avatar = Host.Prefab("Avatar");
        var go = Window("Exchange");
        var initialAnchor = Compose.Object("InitialAnchor", go);
        var selectedAnchor = Compose.Object("SelectedAnchor", go);
        Compose.Add<StationSquadExchange>(go, "_squadToggleOriginal", squadToggle,
            "_squadsGrid", Compose.Add<UIGrid>(Compose.Object("Grid", go)),
            "_initialSquadGUI", Compose.Add<EchelonGUI>(Compose.Object("InitialSquad", initialAnchor)),
            "_selectedSquadGUI", Compose.Add<EchelonGUI>(Compose.Object("SelectedSquad", selectedAnchor)),
            "_initialDragAnchor", Compose.Add<DragAnchor>(initialAnchor), "_selectedDragAnchor", Compose.Add<DragAnchor>(selectedAnchor),
            "_portraitPrefab", Compose.Add<UnitAvatar>(avatar, "_portrait", Compose.Add<UISprite>(avatar), "_level", Compose.Label("Level", avatar, "")),
            "_initialSquadSpriteHeader", Compose.Add<UISprite>(Compose.Object("Header", go)),
            "_initialSquadSprite", Compose.Add<UISprite>(Compose.Object("InitialIcon", go)),
            "_selectedSquadSprite", Compose.Add<UISprite>(Compose.Object("SelectedIcon", go)));
        return Open<StationSquadExchange>();
    }

    /// <summary>
    /// Picks the avatar at that child index under a squad GUI and sends it with an OnDrop message
    /// to the named anchor.
    /// </summary>
    private static void Drop(string avatarOf, int index, string anchor)
    {
        var avatar = Scene.Named(avatarOf).transform.GetChild(index).gameObject;
        Host.Send(Scene.Named(anchor), "OnDrop", avatar);
    }

    [Fact]
    public void ExchangeMovesADraggableUnitIntoTheSelectedSquadWhenItHasRoom()
    {
        var window = ExchangeWindow();
        var initial = Squad(_human, Unit("rat", false), Unit("stalker"));
        var full = Squad(new Player { Faction = Faction.Hanse }, Enumerable.Range(0, Constants.MaxSquadCapacity).Select(i => Unit("rat")).ToArray());
        var open = Squad(_human, Unit("rat"));
        var closed = 0;
        window.WindowClosed += () => closed++;
        window.Initialize(initial, new List<Squad> { initial, full, open });
        // The grid holds one toggle for each squad other than the initial one, here the full and
        // the open squad.
        Assert.Equal(2, Scene.Named("Grid").transform.childCount);
        // The full Hanse squad is the first selected, so the selected icon shows that faction.
        Assert.Equal(new[] { "icon-player-squad-guard", "icon-faction-squad-hanse" }, new[] { "Header", "SelectedIcon" }.Select(n => Scene.Find<UISprite>(n).spriteName));
        Assert.Equal(Constants.MaxSquadCapacity, Scene.Named("SelectedSquad").transform.childCount);

        Drop("InitialSquad", 1, "SelectedAnchor");
        // Dropping the stalker onto the full squad leaves the initial squad unchanged.
        Assert.Equal(2, initial.Units.Count);
        // Selecting the second toggle switches to the open squad, whose GUI then shows its one
        // unit.
        Scene.Named("Grid").transform.GetChild(1).GetComponent<UIToggle>().value = true;
        Assert.Equal(1, Scene.Named("SelectedSquad").transform.childCount);
        Drop("InitialSquad", 0, "SelectedAnchor");
        // The rat at index 0 cannot move this turn, so dropping it changes nothing.
        Assert.Equal(2, initial.Units.Count);
        MenuLoader.CampaignIndex = 1;
        GlobalTutorial.exchangecount = 0;
        // This drop happens in campaign 1 with exchangecount 0; the stalker moves and the count
        // goes up to 1.
        Drop("InitialSquad", 1, "SelectedAnchor");
        Assert.Equal(new[] { "rat" }, initial.Units.Select(u => u.UnitOriginalData.SysName));
        Assert.Equal(new[] { "rat", "stalker" }, open.Units.Select(u => u.UnitOriginalData.SysName));
        Assert.Equal(new[] { 1, 2 }, new[] { "InitialSquad", "SelectedSquad" }.Select(n => Scene.Named(n).transform.childCount));
        Assert.Equal(1, GlobalTutorial.exchangecount);

        window.OnButtonBackPush();
        window.OnButtonBackPush();
        // Two back pushes raise WindowClosed once.
        Assert.Equal(1, closed);
        Assert.False(MapCore.InterfaceManager.InterfaceOpened);
    }

    [Fact]
    public void ExchangeOnWp8InTheTutorialClosesByKeyOnlyAtAllowedSteps()
    {
        var window = ExchangeWindow();
        Application.platform = RuntimePlatform.WP8Player;
        MenuLoader.CampaignIndex = 1;
        GlobalTutorial.tutorialcount = 4;
        Host.Frame(0.02f);
        // At tutorial step 4 with no allowed steps, Escape leaves the window open.
        Host.Press(KeyCode.Escape);
        Host.Frame(0.02f);
        Assert.True(MapCore.InterfaceManager.InterfaceOpened);
        GlobalTutorial.TutorialCanClose.Add(4);
        try
        {
            Host.Press(KeyCode.Return);
            Host.Frame(0.02f);
        }
        finally { GlobalTutorial.TutorialCanClose.Clear(); }
        Assert.False(MapCore.InterfaceManager.InterfaceOpened);
    }

    [Fact]
    public void DiplomacyFillsItsTabAndTellsTheMapGuiOnClose()
    {
        var go = Window("Diplomacy");
        Compose.Add<TempDiplomacyWindow>(go, "_tabDiplomacy",
            Compose.Add<TabDiplomacy>(go, "_faction", Compose.Label("Faction", go, ""), "_relation", Compose.Label("Relation", go, "")));
        var window = Open<TempDiplomacyWindow>();
        // Relations are set before Initialize, which reads them into the tab's labels.
        _human.Relations[Faction.Hanse] = FactionRelation.Friendly;
        window.Initialize();
        Assert.Equal(new[] { "Hanse", "Friendly" }, new[] { "Faction", "Relation" }.Select(n => Scene.Find<UILabel>(n).text));
        var panel = Scene.Find<UIPanel>("MapGui");
        panel.alpha = 0;
        window.OnButtonBackPush();
        // Closing the window brings the map panel back from alpha 0 to 1.
        Assert.Equal(1, panel.alpha);
        Assert.False(MapCore.InterfaceManager.InterfaceOpened);
    }

    [Theory]
    [InlineData(true, new[] { 0f, 1f, 1f })]
    [InlineData(false, new[] { 0f, 1f, 0f })]
    public void DelayByWindowShowsItsWidgetOnceNoWindowIsOpen(bool once, float[] alphas)
    {
        Compose.Add<BaseInterface>(Window("Dialog"));
        var widget = Compose.Add<UIWidget>(Compose.Object("Popup"));
        Compose.Add<DelayByWindow>(widget.gameObject, "_controlledWidget", widget, "_delayOnce", once);
        MapCore.InterfaceManager.ShowInterface("Dialog");
        Host.Frame(0.02f);
        var seen = new List<float> { widget.alpha };
        Last<BaseInterface>().OnButtonBackPush();
        Host.Frame(0.02f);
        seen.Add(widget.alpha);
        MapCore.InterfaceManager.ShowInterface("Dialog");
        Host.Frame(0.02f);
        seen.Add(widget.alpha);
        Assert.Equal(alphas, seen);
    }

    [Fact]
    public void VideoAdButtonsFollowTheReadyVideo()
    {
        // Registers the dialog that InActiveClick is expected to open.
        Window("AdVideoDialog");
        var plain = Compose.Object("Ad");
        var ad = Compose.Add<StartVideoAd>(plain, "ActiveBtn", Compose.Object("Active", plain), "InactiveBtn", Compose.Object("Inactive", plain));
        var premiumGo = Compose.Object("PremiumAd");
        var premium = Compose.Add<StartVideoAdPremium>(premiumGo, "ActiveBtn", Compose.Object("PremiumActive", premiumGo),
            "InactiveBtn", Compose.Object("PremiumInactive", premiumGo), "ConfirmMenu", Compose.Object("Confirm", premiumGo));
        Host.Frame(0.02f);
        // With no video ready, only the inactive button is shown.
        Assert.Equal(new[] { false, true }, new[] { "Active", "Inactive" }.Select(n => Scene.Named(n).activeSelf));
        ad.InActiveClick();
        Assert.NotNull(Scene.Named("AdVideoDialog"));
        AdController.SetVideoReady(true);
        try
        {
            Host.Frame(0.02f);
            Assert.Equal(new[] { true, false, true }, new[] { "Active", "Inactive", "PremiumActive" }.Select(n => Scene.Named(n).activeSelf));
            premium.ActiveClick();
            Assert.True(Scene.Named("Confirm").activeSelf);
            // StartVideo's console output must mention the ad, and afterwards the confirm menu is
            // closed.
            Assert.Contains("showing the video ad", Scene.Capture(premium.StartVideo));
            Assert.False(Scene.Named("Confirm").activeSelf);
        }
        finally { AdController.SetVideoReady(false); }
        Application.platform = RuntimePlatform.WP8Player;
        var wp8 = Compose.Object("Wp8Ad");
        // All three references point at the same object, since only the WP8 behaviour is checked:
        // after a frame the premium ad's object is inactive.
        Compose.Add<StartVideoAdPremium>(wp8, "ActiveBtn", plain, "InactiveBtn", plain, "ConfirmMenu", plain);
        Host.Frame(0.02f);
        Assert.False(wp8.activeSelf);
    }
}
