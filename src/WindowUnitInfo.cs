using System;
using UnityEngine;

/// <summary>
/// A unit's card; its hire button hires the unit when nothing stands in the way.
/// </summary>
public class WindowUnitInfo : BaseInterface
{
    [SerializeField]
    private UILabel _name;

    [SerializeField]
    private GameObject _hireButton;

    private UnitContext _context;

    public event Action<UnitData> UnitHire;

    public void Initialize(UnitContext context, bool canHire)
    {
        _context = context;
        _name.text = GlobalSettings.Localization[context.Unit.UnitOriginalData.LocalizationKey];
        _hireButton.SetActive(canHire && context.Errors.Count == 0);
    }

    public void OnHireClick()
    {
        if (UnitHire != null)
        {
            UnitHire(_context.Unit);
        }
        OnButtonBackPush();
    }
}
