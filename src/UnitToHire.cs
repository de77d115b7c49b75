using System;

/// <summary>
/// A unit a building hires: name, level and an optional faction relation, as "stalker:2:hanse:friendly".
/// </summary>
public class UnitToHire {
    public string SysName;
    public int Level;
    public RelationRequirement RelationRequirement;

    public bool HasRelationReqs {
        get { return RelationRequirement != null; }
    }

    public static UnitToHire Parse(string source) {
        var split = source.Split(GlobalParser.SeparatorParameter, StringSplitOptions.RemoveEmptyEntries);
        var unit = new UnitToHire { SysName = split[0].ToLower(), Level = int.Parse(split[1]) };
        if (split.Length > 3) {
            unit.RelationRequirement = new RelationRequirement {
                Faction = (Faction) Enum.Parse(typeof (Faction), split[2], true),
                FactionRelation = (FactionRelation) Enum.Parse(typeof (FactionRelation), split[3], true)
            };
        }
        return unit;
    }
}
