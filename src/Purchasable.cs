/*
 * Shared requirements for things a station can buy: required buildings, technologies, faction
 * relations and a resource cost. AvailableForPurchase combines the construction, technology and
 * faction checks against a station and its owner, while the cost is checked separately by
 * CheckResourceReq. IsVisible uses a looser building test. LeadToBuildings and LeadToTechs search
 * the global building and technology tables for entries that list this SysName as a requirement.
 */
using System.Collections.Generic;
using System.Linq;

public class Purchasable {
    public string SysName;
    public string LocalKey;
    public List<string> ConstructionReq;
    public ResourcesContainer ResourceReq;
    public List<string> TechReq;
    public List<RelationRequirement> RelationRequirements;
    public string SpriteName;

    public Purchasable() {
    }

    public bool IsFree {
        get { return ResourceReq.IsEmpty(); }
    }

    public List<string> LeadToBuildings {
        get {
            return GameCore.DataBase.Buildings.Where(x => x.ConstructionReq.Any(y => y == SysName)).Select(z => z.SysName).ToList();
        }
    }

    public List<string> LeadToTechs {
        get { return GameCore.DataBase.Technologies.Where(x => x.TechReq.Any(y => y == SysName)).Select(z => z.SysName).ToList(); }
    }

    public virtual bool AvailableForPurchase(Station station) {
        return CheckConstructionReq(station, true)
               && CheckTechnologyReq(station)
               && CheckFactionReq(station.Owner);
    }

    /// <summary>
    /// Unlike CheckConstructionReq, a building counts here whether or not it is constructed or
    /// active; an upgrade building also satisfies any name its GetUpgradeDependences lists.
    /// </summary>
    public virtual bool IsVisible(Station station) {
        return (ConstructionReq == null || ConstructionReq.All(x => station.Buildings.Any(y => y.Original.SysName == x || y.Original.ConstructionType == ConstructionType.upgrade && y.Original.GetUpgradeDependences().Any(z => z == x)))) && CheckFactionReq(station.Owner);
    }

    public bool CheckTechnologyReq(Station station) {
        if (TechReq == null || TechReq.Count == 0) {
            return true;
        }
        foreach (var requirement in TechReq) {
            // Fails unless some building in the station carries the tech.
            if (!station.Buildings.Any(w => w.Technologies.Any(x => x.SysName == requirement)))
                return false;
        }
        return true;
    }

    /// <summary>
    /// With useOnlyActiveBuildings true a required building must be both constructed and active;
    /// with false, constructed is enough. Upgrade buildings also count for their dependencies.
    /// </summary>
    public virtual bool CheckConstructionReq(Station station, bool useOnlyActiveBuildings) {
        if (ConstructionReq == null || ConstructionReq.Count == 0) {
            return true;
        }
        return ConstructionReq.All(requirement => station.Buildings.Any(x => x.IsConstructed && (!useOnlyActiveBuildings || x.IsActive) && (x.Original.SysName == requirement || x.Original.ConstructionType == ConstructionType.upgrade && x.Original .GetUpgradeDependences() .Any(y => y == requirement))));
    }

    public bool CheckResourceReq(Player builder) {
        return builder.Resources.Food >= ResourceReq.Food && builder.Resources.Money >= ResourceReq.Money;
    }

    public bool CheckFactionReq(Player builder) {
        if (RelationRequirements == null || RelationRequirements.Count == 0) {
            return true;
        }
        foreach (var requirement in RelationRequirements) {
            // Relations compare as ordered enum values, so any faction below its required level
            // fails the whole check.
            if (builder.GetRelation(requirement.Faction) < requirement.FactionRelation) {
                return false;
            }
        }
        return true;
    }
}
