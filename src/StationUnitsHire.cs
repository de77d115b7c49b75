/*
 * Builds the station's hire list. Each HireData entry becomes a UnitContext with error keys and a
 * StationUnitToHire row. A hire from any row calls OnUnitHire, which passes the unit to UnitHire
 * subscribers, drops them and closes the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AdmobAdLib;

public class StationUnitsHire : BaseInterface
{
    [SerializeField]
    private UITable _table;
    [SerializeField]
    private StationUnitToHire _original;
	
    private Squad _squadToHire;
	
	public GameObject Premium;

    public event Action<UnitData> UnitHire;

	public void OnPremiumClick(){
		MapCore.Map.MapGui.OpenCardShop ();
	}

    public void Initialize(List<HireData> unitsToHire, Squad squad)
    {
		// The premium panel appears only in campaign 0 for users who are not premium.
		if(MenuLoader.CampaignIndex==0 && Constants.IsPremium==false){
			Premium.SetActive (true);
		}

        foreach (var unit in unitsToHire)
        {

            var unitContext = new UnitContext();
            unitContext.Unit = unit.Unit;
            unitContext.Action = UnitAction.Hire;
            unitContext.SquadToHire = squad;
            unitContext.Errors = new List<string>();
            // A null squad skips the capacity check.
            if (squad != null && squad.Units.Count >= Constants.MaxSquadCapacity)
            {
                unitContext.Errors.Add("no_more_space_in_squad");
            }
            // Example: with 100 money and a cost of 150 at this level, "no_money_for_unit_hire" is
            // added.
            if (unit.Unit.UnitOriginalData.HireCost[unit.HireInfo.Level] > MapCore.Map.HumanPlayer.Resources.Money)
            {
                unitContext.Errors.Add("no_money_for_unit_hire");
            }
            if (unit.HireInfo.HasRelationReqs && MapCore.Map.HumanPlayer.GetRelation(unit.HireInfo.RelationRequirement.Faction) < unit.HireInfo.RelationRequirement.FactionRelation)
            {
                // The key carries the required faction after a "*", so one key can name any
                // faction.
                unitContext.Errors.Add("no_reputation_for_hire" + "*" + unit.HireInfo.RelationRequirement.Faction);
            }
            var go = NGUITools.AddChild(_table.gameObject, _original.gameObject);
            var unitProp = go.GetComponent<StationUnitToHire>();
            // Errors only go into the context here and do not stop the row from being created.
            unitProp.Initialize(unitContext, OnUnitHire);
        }
    }

    public void OnUnitHire(UnitData unit)
    {
		if(MenuLoader.CampaignIndex == 1){
			TutoralObject.DestroyObjects(true,false);
		}
		
        if (UnitHire != null)
        {
            UnitHire(unit);
        }
        // Subscribers are cleared before the window closes, so one window hires at most one unit.
        Cleanup();
        OnButtonBackPush();
    }



    public void Cleanup()
    {
        UnitHire = null;
    }
}
