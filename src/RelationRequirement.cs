/// <summary>
/// A faction and the relation a requirement names; relations order from Hostile up to Friendly.
/// </summary>
public class RelationRequirement {
    public Faction Faction;
    public FactionRelation FactionRelation;
}
