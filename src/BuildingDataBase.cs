/*
 * Loads the campaign's building CSV into a dictionary keyed by the lowercased row key and parses
 * each row into a BuildingOriginalData. Initialize runs from the base constructor, reads the text
 * through ResourceTextLoader and passes every row to Parse; the indexer and enumerator then read
 * that dictionary. Parse splits a row into cells in DataColumns order, treats the literal cell
 * "none" as absent, splits list cells with SeparatorList and name/value pairs with
 * SeparatorParameter, and fills defaults for absent cells. DebugPrintDatabase writes the parsed
 * contents to the Unity log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class BuildingDataBase : EnumerableEntityDataBase<BuildingOriginalData> {
    /// <summary>
    /// Index of each cell in a row after splitting; the order must match the CSV columns, and Parse
    /// reads every index up to SpriteName, so a row with fewer cells throws.
    /// </summary>
    public enum DataColumns {
        SystemName = 0,
        LocalKey,
        UnConstructable,
        ConstructionType,
        RequireConstruction,
        RequireResourses,
        FactionRequirements,
        Workers,
        Hire,
        Technologies,
        Production,
        OtherBonuses,
        MaxPerStation,
        MaxPerPlayer,
        Storage,
        BuildTime,
        SpriteName
    }

    private Dictionary<string, BuildingOriginalData> _buildings = new Dictionary<string, BuildingOriginalData>();

    public BuildingDataBase(int campaignIndex) : base(campaignIndex) {
    }

    protected override string FormatPath {
        get { return "CSV/campaign-{0}/buildings"; }
    }

    /// <summary>
    /// Lookups are exact on the stored key, which Initialize lowercases, so a mixed-case key
    /// misses; a miss logs an error and returns null rather than throwing.
    /// </summary>
    public override BuildingOriginalData this[string key] {
        get {
            if (_buildings.ContainsKey(key))
                return _buildings[key];
            Debug.LogError("There are no such building: " + key);
            return null;
        }
    }

    #region main

    protected override void Initialize(int campaignIndex) {
        _buildings = new Dictionary<string, BuildingOriginalData>();
        var dictionary = ResourceTextLoader.LoadData(Path);

        foreach (var pair in dictionary) {
            // Add throws on a duplicate, and keys that differ only in case collide after ToLower,
            // for example "Farm" and "farm".
            _buildings.Add(pair.Key.ToLower(), Parse(pair.Value));
        }
    }

    public override IEnumerator<BuildingOriginalData> GetEnumerator() {
        return _buildings.Values.GetEnumerator();
    }

    #endregion

    #region parsing

    public BuildingOriginalData Parse(string unitString) {
        var newBuilding = new BuildingOriginalData();
        // RemoveEmptyEntries drops blank cells, so an empty cell shifts every later column one
        // place left; each remaining cell is trimmed but not lowercased, so the checks against
        // "none" and "yes" are case-sensitive.
        var strings = unitString.Split(GlobalParser.SeparatorColumns, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToArray();
        // Lowercased so it matches the lowercased ConstructionReq entries that other buildings
        // declare and that Purchasable compares against SysName.
        newBuilding.SysName = strings[(int) DataColumns.SystemName].ToLower();
        // With "none" LocalKey keeps its default.
        if (strings[(int) DataColumns.LocalKey] != "none") {
            newBuilding.LocalKey = strings[(int) DataColumns.LocalKey].ToLower();
        }
        // Only the exact text "yes" counts; "Yes" or "true" leaves the building constructable.
        if (strings[(int) DataColumns.UnConstructable] == "yes") {
            newBuilding.UnConstructableByPlayer = true;
        }
        else {
            newBuilding.UnConstructableByPlayer = false;
        }
        // Parsing ignores case and throws on an unknown name.
        newBuilding.ConstructionType = (ConstructionType) Enum.Parse(typeof (ConstructionType), strings[(int) DataColumns.ConstructionType], true);
        newBuilding.ConstructionReq = new List<string>();
        if (strings[(int) DataColumns.RequireConstruction] != "none") {
            var constructionReq = strings[(int) DataColumns.RequireConstruction].ToLower().Split(GlobalParser.SeparatorList, StringSplitOptions.RemoveEmptyEntries);
            foreach (var reqCons in constructionReq) {
                newBuilding.ConstructionReq.Add(reqCons);
            }
        }
        newBuilding.ResourceReq = new ResourcesContainer();
        // Each entry is a resource name and an amount; names other than food and money are
        // skipped, and a later entry for the same resource overwrites an earlier one. Amounts use
        // the invariant culture, so "2.5" parses with a dot whatever the system locale.
        if (strings[(int) DataColumns.RequireResourses] != "none") {
            var increases = strings[(int) DataColumns.RequireResourses].Split(GlobalParser.SeparatorList, StringSplitOptions.RemoveEmptyEntries);
            for (var j = 0; j < increases.Length; j++) {
                var param = increases[j].Split(GlobalParser.SeparatorParameter, StringSplitOptions.RemoveEmptyEntries);
                switch (param[0]) {
                    case "food":
                        newBuilding.ResourceReq.Food = Convert.ToSingle(param[1], System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "money":
                        newBuilding.ResourceReq.Money = Convert.ToSingle(param[1], System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
        newBuilding.RelationRequirements = new List<RelationRequirement>();
        // Each entry names a faction and the least relation needed, both parsed as enums ignoring
        // case; an unknown name or an entry without a second part throws.
        if (strings[(int) DataColumns.FactionRequirements] != "none") {
            var relationReqString = strings[(int) DataColumns.FactionRequirements].Split(GlobalParser.SeparatorList, StringSplitOptions.RemoveEmptyEntries);
            foreach (var t in relationReqString) {
                var relationReq = new RelationRequirement();
                var inputTemp = t.Split(GlobalParser.SeparatorParameter, StringSplitOptions.RemoveEmptyEntries);
                relationReq.Faction = (Faction) Enum.Parse(typeof (Faction), inputTemp[0], true);
                relationReq.FactionRelation = (FactionRelation) Enum.Parse(typeof (FactionRelation), inputTemp[1], true);
                newBuilding.RelationRequirements.Add(relationReq);
            }
        }
        // Workers, Storage and BuildTime stay at their defaults when the cell is "none"; any other
        // text must be an integer or int.Parse throws.
        if (strings[(int) DataColumns.Workers] != "none") {
            newBuilding.Workers = int.Parse(strings[(int) DataColumns.Workers]);
        }
        newBuilding.UnitsToHire = new List<UnitToHire>();
        if (strings[(int) DataColumns.Hire] != "none") {
            var hireString = strings[(int) DataColumns.Hire].Split(GlobalParser.SeparatorList, StringSplitOptions.RemoveEmptyEntries);
            foreach (var s in hireString) {
                newBuilding.UnitsToHire.Add(UnitToHire.Parse(s));
            }
        }
        //bonses
        newBuilding.Technologies = new List<string>();
        // Technology names are kept as written, without lowercasing.
        if (strings[(int) DataColumns.Technologies] != "none") {
            var techString = strings[(int) DataColumns.Technologies].Split(GlobalParser.SeparatorList, StringSplitOptions.RemoveEmptyEntries);
            foreach (var techs in techString) {
                newBuilding.Technologies.Add(techs);
            }
        }
        newBuilding.ProductionAdditions = new ResourcesContainer();
        newBuilding.ProductionMultipliers = new ResourcesContainer();
        // A value starting with "^" is a multiplier and the rest goes to ProductionMultipliers;
        // otherwise it goes to ProductionAdditions. For example, food with "^1.5" sets the food
        // multiplier to 1.5, while money with "10" sets the money addition to 10. Resources left
        // unset keep the container's defaults.
        if (strings[(int) DataColumns.Production] != "none") {
            var resPairs = strings[(int) DataColumns.Production].Split(GlobalParser.SeparatorList, StringSplitOptions.RemoveEmptyEntries);
            foreach (var t in resPairs) {
                var exploded = t.Split(GlobalParser.SeparatorParameter, StringSplitOptions.RemoveEmptyEntries);
                var isMulti = false;
                if (exploded[1].StartsWith("^")) {
                    isMulti = true;
                    exploded[1] = exploded[1].Remove(0, 1);
                }
                switch (exploded[0]) {
                    case "food":
                        if (isMulti) {
                            newBuilding.ProductionMultipliers.Food = Convert.ToSingle(exploded[1], System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else {
                            newBuilding.ProductionAdditions.Food = Convert.ToSingle(exploded[1], System.Globalization.CultureInfo.InvariantCulture);
                        }
                        break;
                    case "money":
                        if (isMulti) {
                            newBuilding.ProductionMultipliers.Money = Convert.ToSingle(exploded[1], System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else {
                            newBuilding.ProductionAdditions.Money = Convert.ToSingle(exploded[1], System.Globalization.CultureInfo.InvariantCulture);
                        }
                        break;
                }
            }
        }
        newBuilding.OtherBonusPairs = new List<OtherBonusPair>();
        if (strings[(int) DataColumns.OtherBonuses] != "none") {
            var bonusPairs = strings[(int)DataColumns.OtherBonuses].Split(GlobalParser.SeparatorList, StringSplitOptions.RemoveEmptyEntries);
            foreach (var t in bonusPairs) {
                var bonusPair = new OtherBonusPair();
                var exploded = t.Split(GlobalParser.SeparatorParameter, StringSplitOptions.RemoveEmptyEntries);
                // The bonus type is parsed as an OtherBonusType ignoring case; every entry is
                // kept, so one type may appear more than once.
                bonusPair.Bonus = (OtherBonusType) Enum.Parse(typeof (OtherBonusType), exploded[0], true);
                bonusPair.Value = Convert.ToSingle(exploded[1], System.Globalization.CultureInfo.InvariantCulture);

                newBuilding.OtherBonusPairs.Add(bonusPair);
            }
        }
        // An absent limit becomes 9000, here and for the per-player cap below.
        if (strings[(int) DataColumns.MaxPerStation] != "none") {
            newBuilding.MaxPerStation = int.Parse(strings[(int) DataColumns.MaxPerStation]);
        }
        else {
            newBuilding.MaxPerStation = 9000;
        }
        if (strings[(int) DataColumns.MaxPerPlayer] != "none") {
            newBuilding.MaxPerPlayer = int.Parse(strings[(int) DataColumns.MaxPerPlayer]);
        }
        else {
            newBuilding.MaxPerPlayer = 9000;
        }
        if (strings[(int) DataColumns.Storage] != "none") {
            newBuilding.StorageCapacity = int.Parse(strings[(int) DataColumns.Storage]);
        }
        if (strings[(int) DataColumns.BuildTime] != "none") {
            newBuilding.BuildTime = int.Parse(strings[(int) DataColumns.BuildTime]);
        }
        // The sprite cell is taken as written, so "none" is stored literally.
        newBuilding.SpriteName = strings[(int) DataColumns.SpriteName];
        return newBuilding;
    }

    #endregion

    /// <summary>
    /// Builds one log line per building from its parsed data, joining each list's items with "|"
    /// and showing resource pairs as f= and m=.
    /// </summary>
    public void DebugPrintDatabase() {
        Debug.LogWarning("*** BUILDINGS ***");
        foreach (var pair in _buildings) {
            var reqCons = string.Empty;
            foreach (var reqCon in pair.Value.ConstructionReq) {
                reqCons += reqCon + "|";
            }
            var reqRes = "f=" + pair.Value.ResourceReq.Food + " m=" + pair.Value.ResourceReq.Money;
            var reqFactions = string.Empty;
            foreach (var relationReq in pair.Value.RelationRequirements) {
                reqFactions += relationReq.Faction + "=" + relationReq.FactionRelation + "|";
            }
            var hire = string.Empty;
            foreach (var hireUnit in pair.Value.UnitsToHire) {
                hire += hireUnit.SysName + "|";
            }
            var techs = string.Empty;
            foreach (var tech in pair.Value.Technologies) {
                techs += tech + "|";
            }
            var upkeepSum = "f=" + pair.Value.ProductionAdditions.Food + " m=" + pair.Value.ProductionAdditions.Money;
            var upkeepMulti = "f=" + pair.Value.ProductionMultipliers.Food + " m=" + pair.Value.ProductionMultipliers.Money;
            var otherBonus = string.Empty;
            foreach (var bonusPair in pair.Value.OtherBonusPairs) {
                otherBonus +=  bonusPair.Bonus + " " + bonusPair.Value + "|";
            }
            // Argument 13, the required resources, is printed right after ReqConstr; LocalKey,
            // BuildTime and SpriteName are not printed.
            Debug.Log(string.Format("Name= {0} Type= {1} ReqConstr= {2} ReqRes= {13} ReqRelations= {3} Workers= {4} hire= {5} techs= {6} upkeepSum= {7} upkeepMulti= {8} otherBonus= {9} maxPS= {10} maxPP= {11} storage= {12}",
                pair.Value.SysName, pair.Value.ConstructionType, reqCons, reqFactions, pair.Value.Workers, hire, techs, upkeepSum, upkeepMulti, otherBonus, pair.Value.MaxPerStation, 
                pair.Value.MaxPerPlayer, pair.Value.StorageCapacity, reqRes));
        }
    }
}
