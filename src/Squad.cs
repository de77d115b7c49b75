using System.Collections.Generic;

public class Squad
{
    public SquadNameType SquadName;
    public Player Player;
    public bool IsVisible = true;
    public List<UnitData> Units = new List<UnitData>();

    /// <summary>
    /// A position of -1 puts the unit last.
    /// </summary>
    public void AddNewUnit(UnitData unit, int position, object view)
    {
        if (position < 0)
        {
            Units.Add(unit);
        }
        else
        {
            Units.Insert(position, unit);
        }
    }

    public void RemoveUnit(UnitData unit, bool isDead)
    {
        Units.Remove(unit);
    }
}
