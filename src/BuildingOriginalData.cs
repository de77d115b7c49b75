/*
 * Settings of a building or upgrade on top of Purchasable: workers, hires, technologies,
 * production, bonuses, limits, storage and build time.
 */
using System.Collections.Generic;

public class BuildingOriginalData : Purchasable {
    public bool UnConstructableByPlayer;
    public ConstructionType ConstructionType;
    public int Workers;
    public List<UnitToHire> UnitsToHire;
    public List<string> Technologies;
    public ResourcesContainer ProductionAdditions;
    public ResourcesContainer ProductionMultipliers;
    public List<OtherBonusPair> OtherBonusPairs;
    public int MaxPerStation;
    public int MaxPerPlayer;
    public int StorageCapacity;
    public int BuildTime;

    /// <summary>
    /// An upgrade stands in for the buildings it is built on.
    /// </summary>
    public IEnumerable<string> GetUpgradeDependences() {
        // The dependences are exactly the inherited ConstructionReq entries.
        return ConstructionReq;
    }
}
