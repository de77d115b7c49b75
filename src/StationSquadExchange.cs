/*
 * Lets the player move units between one squad and another squad chosen from a toggle list.
 * Initialize builds one toggle for each other squad and fills the left panel. OnSquadSelected
 * fills the right panel with the chosen squad. Drag anchors report drops to UnitDragged, which
 * moves the unit between the two Squad objects and their EchelonGUI panels. Closing raises
 * WindowClosed once and then drops its handlers.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

public class StationSquadExchange : BaseInterface
{
    [SerializeField]
    private SquadToggle _squadToggleOriginal;

    [SerializeField]
    private UIGrid _squadsGrid;

    [SerializeField]
    private EchelonGUI _initialSquadGUI;

    [SerializeField]
    private EchelonGUI _selectedSquadGUI;

    [SerializeField]
    private DragAnchor _initialDragAnchor;

    [SerializeField]
    private DragAnchor _selectedDragAnchor;

    [SerializeField]
    private UnitAvatar _portraitPrefab;
    [SerializeField]
    private UISprite _initialSquadSpriteHeader;
    [SerializeField]
    private UISprite _initialSquadSprite;
    [SerializeField]
    private UISprite _selectedSquadSprite;

    /// <summary>
    /// Set only by OnSquadSelected, and UnitDragged needs it set.
    /// </summary>
    private Squad _selectedSquad;
    private Squad _initialSquad;
    private MapPoint _point;

    public event Action WindowClosed ;

    public void Initialize(Squad initialSquad, List<Squad> squadsToExchange)
    {
        bool preselected = false;
        _initialSquad = initialSquad;
        foreach (var sq in squadsToExchange)
		{
			// The starting squad is left out of the list, so it cannot be exchanged with itself.
			if(sq==initialSquad)
				continue;
			
			var go = NGUITools.AddChild(_squadsGrid.gameObject, _squadToggleOriginal.gameObject);
			var toggle = go.GetComponent<SquadToggle>();
            toggle.Initialize(sq);
            // The handler is attached before preselection, so a notification raised while
            // preselecting already reaches OnSquadSelected.
            toggle.OnSelected += OnSquadSelected;
            // Only the first listed squad is preselected.
            if (!preselected)
            {
                toggle.Selected = true;
            }
            preselected = true;
        }
        _squadsGrid.Reposition();

        FillSquad(_initialSquad, _initialSquadSprite, _initialSquadGUI);
        FillIconBySquad(_initialSquadSpriteHeader, _initialSquad);
        _selectedDragAnchor.OnDragIn += UnitDragged;
        _initialDragAnchor.OnDragIn += UnitDragged;
    }

    void UnitDragged(GameObject unitGO, DragAnchor from, DragAnchor to)
    {
        UnitAvatar currUnit = unitGO.GetComponentInChildren<UnitAvatar>();
        UnityEngine.Debug.LogWarning(from.name);
        UnityEngine.Debug.LogWarning(to.name);

        if(to != from)
        {
            // A move happens only if the target squad is below MaxSquadCapacity. A full target
            // keeps all data as it was, but both panels are still reshuffled.
            if (to == _initialDragAnchor && _initialSquad.Units.Count < Constants.MaxSquadCapacity)
            {
                UnityEngine.Debug.LogWarning(" to _initialDragAnchor");
                // The unit is added to the target squad first, then to its panel, and only then
                // removed from the source squad.
                _initialSquad.AddNewUnit(currUnit.Unit, -1, null);
                _initialSquadGUI.AddUnit(currUnit);
				_selectedSquad.RemoveUnit(currUnit.Unit, false);
            }
            else if(to == _selectedDragAnchor &&  _selectedSquad.Units.Count < Constants.MaxSquadCapacity)
            {
				// In campaign 1 each move into the selected squad also updates the tutorial state
				// and counts one exchange.
				if(MenuLoader.CampaignIndex == 1){
					TutoralObjectState.setspecialcoll = true;
					GlobalTutorial.exchangecount++;
				}
                UnityEngine.Debug.LogWarning(" to _selectedSquad");
                _selectedSquad.AddNewUnit(currUnit.Unit, -1, null);
                _selectedSquadGUI.AddUnit(currUnit);
                _initialSquad.RemoveUnit(currUnit.Unit, false);
            }
        }
        // Both panels are reshuffled after every drop, including drops onto the anchor the unit
        // came from.
        _selectedSquadGUI.ShuffleUnits();
        _initialSquadGUI.ShuffleUnits();
    }
    void OnAvatarClick(GameObject obj)
    {
    }

    void OnSquadSelected(SquadToggle toggle)
    {
        _selectedSquad = toggle.Squad;
        FillSquad(toggle.Squad, _selectedSquadSprite, _selectedSquadGUI);
    }


    /// <summary>
    /// Clears the panel, adds one avatar for each unit, and lets an avatar be dragged only if its
    /// unit can move this turn.
    /// </summary>
    void FillSquad(Squad squad, UISprite sprite, EchelonGUI squadGUI)
    {

        squadGUI.Clear();
		var avatarKey =squad.Player.IsHuman ?  GlobalSettings.CreateSquadNameKey(squad.SquadName): GlobalSettings.CreateFactionNameKey(squad.Player.Faction);
      
        foreach (var unit in squad.Units)
        {
			var go = NGUITools.AddChild(squadGUI.gameObject, _portraitPrefab.gameObject);

			var avatar = go.GetComponent<UnitAvatar>();
			squadGUI.AddUnit(avatar);
			avatar.SetDrag(unit.XmlData.CanMoveThisTurn);
            avatar.Initialize(unit,true);
            avatar.Click += OnAvatarClick;
        }
        // Runs after all avatars have been added, so the panel sets up with the full list.
        squadGUI.Initialize();
        FillIconBySquad(sprite, squad);
    }

    /// <summary>
    /// Uses the same icon rules as SquadToggle.Initialize.
    /// </summary>
    void FillIconBySquad(UISprite sprite, Squad squad)
    {
        string iconName;
        if (squad.SquadName != SquadNameType.None)
        {
            iconName = GlobalSettings.CreateSquadNameIconName(squad.SquadName);
        }
        else if (squad.Player.IsHuman)
        {
            iconName = "icon-player-squad-guard";
        }
        else
        {
            iconName = GlobalSettings.CreateSquadFactionIconName(squad.Player.Faction);
        }
        sprite.spriteName = iconName;
    }

    public override void OnButtonBackPush()
    {

        if (WindowClosed != null)
        {
            WindowClosed();
        }
        // Handlers are cleared after being raised, so they fire at most once per opening.
        WindowClosed = null;
        base.OnButtonBackPush();
    }


	void Update(){

		// In campaign 1 on that platform, Return or Escape closes the window only when the current
		// tutorial step is listed in TutorialCanClose.
		if(PlatformChecker.wp8platform && MenuLoader.CampaignIndex == 1){
			
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Escape)){
				
				if(GlobalTutorial.TutorialCanClose.Contains(GlobalTutorial.tutorialcount)){
					OnButtonBackPush();
				}
			}
		}
		
	}
}
