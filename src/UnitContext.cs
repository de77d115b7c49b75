using System.Collections.Generic;

/// <summary>
/// A unit offered in a window, what would be done with it and why it can't be.
/// </summary>
public class UnitContext
{
    public UnitData Unit;
    public UnitAction Action;
    public Squad SquadToHire;
    public List<string> Errors;
}
