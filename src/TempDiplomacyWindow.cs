/*
 * Diplomacy window that passes a faction to its diplomacy tab and tells the map GUI when it
 * closes.
 */
using UnityEngine;

public class TempDiplomacyWindow : BaseInterface {

    public TabDiplomacy _tabDiplomacy;

    public void Initialize(Faction faction = Faction.Hanse)
    {
        _tabDiplomacy.Initialize(faction);
    }

    public override void OnButtonBackPush()
    {
        // The map GUI is told before the base close runs.
        MapCore.Map.MapGui.OnBigWindowClose();
        base.OnButtonBackPush();
    }
}
