/*
 * Shows one hireable unit as a row with its portrait, name, cost and salary. A click opens the
 * unit info window and passes on the hire callback given at Initialize.
 */
using UnityEngine;
using System;
public class StationUnitToHire : MonoBehaviour
{

    [SerializeField]
    private UISprite _portrait;

    [SerializeField]
    private UILabel _name;

    [SerializeField]
    private UILabel _cost;

	[SerializeField]
	private UILabel _salary;
	

    private UnitContext _context;

    private Action<UnitData> _hireAction;

    public UnitContext Unit { get { return _context; } }

    public void Initialize(UnitContext context, Action<UnitData> hireAction)
    { 
        _portrait.spriteName = context.Unit.UnitOriginalData.AvatarName;
        _name.text = GlobalSettings.Localization[context.Unit.UnitOriginalData.LocalizationKey];
        // The cost shown is the HireCost entry for the unit's current level.
        _cost.text = context.Unit.UnitOriginalData.HireCost[context.Unit.Level].ToString();
        _salary.text = context.Unit.UnitOriginalData.Salary.ToString();
        _context = context;
        _hireAction = hireAction;
		
		
    }

    public void OnButtonClick()
    {
		if(MenuLoader.CampaignIndex == 1){
			// In campaign 1 a click first removes the tutorial objects.
			TutoralObject.DestroyObjects(true,false);
		}
		
		var windowUnitInfo = MapCore.InterfaceManager.ShowInterface<WindowUnitInfo>(false);
		// If the info window could not be shown, the click does nothing more.
		if(windowUnitInfo != null){
			windowUnitInfo.Initialize(_context,true);
			// Hiring from the info window calls the callback from StationUnitsHire.
			windowUnitInfo.UnitHire += _hireAction;
		}
		
    }
}
