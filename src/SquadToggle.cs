/*
 * Shows a squad as a selectable icon in an NGUI toggle group and raises OnSelected when the toggle
 * turns on.
 */
using UnityEngine;
using System;

public class SquadToggle : MonoBehaviour 
{
    [SerializeField]
    private UISprite _icon;

    private UIToggle _toggle;

    public event Action<SquadToggle> OnSelected;

    public Squad Squad { get; private set; }

    public bool Selected
    {
        get
        {
            // The UIToggle is looked up on first use, so these members work even before Start.
            if (_toggle == null)
            {
                _toggle = GetComponent<UIToggle>();
            }
            return _toggle.value;

        }
        set
        {
            if (_toggle == null)
            {
                _toggle = GetComponent<UIToggle>();
            }
            _toggle.value = value;
        }
    }

    public int SelectionGroup
    {
        set
        {
            if (_toggle == null)
            {
                _toggle = GetComponent<UIToggle>();
            }
            _toggle.group = value;
        }
    }

    public void Initialize(Squad context)
    {
        Squad = context;
        string iconName;
        // Icon choice: a named squad uses its name icon, an unnamed human squad uses the fixed
        // guard icon, and any other squad uses its faction icon.
        if (Squad.SquadName != SquadNameType.None )
        {
            iconName = GlobalSettings.CreateSquadNameIconName(Squad.SquadName);
        }
        else if (Squad.Player.IsHuman)
        {
            iconName = "icon-player-squad-guard";
        }
        else
        { 
            iconName = GlobalSettings.CreateSquadFactionIconName(Squad.Player.Faction);
        }

        _icon.spriteName = iconName;

        var color = _icon.color;
        // Squads that are not visible get their icon dimmed to 20% opacity.
        color.a = context.IsVisible ? 1 : 0.2f;
        _icon.color = color;
    }

    public void ToggleChanged()
    {
       // The event fires only when the toggle turns on, not when it turns off.
       if (Selected && OnSelected != null)
       {
            OnSelected(this);
       }
    }
}
