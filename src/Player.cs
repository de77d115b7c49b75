using System.Collections.Generic;

public class Player {
    public ResourcesContainer Resources = new ResourcesContainer();
    public bool IsHuman;
    public Faction Faction;
    public Dictionary<Faction, FactionRelation> Relations = new Dictionary<Faction, FactionRelation>();

    /// <summary>
    /// A faction the player has no relation with yet is neutral to it.
    /// </summary>
    public FactionRelation GetRelation(Faction faction) {
        FactionRelation relation;
        return Relations.TryGetValue(faction, out relation) ? relation : FactionRelation.Neutral;
    }
}
