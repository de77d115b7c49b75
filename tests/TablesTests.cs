/*
 * Checks the game's data tables as loaded for campaign index 0, and once for index 1. It covers
 * row counts, keyed lookups and their case rules, and how building, unit, squad and ability rows
 * are parsed. It also covers purchase checks against a station and player, and the value-picker
 * formula parser. Each test reads the shared GameCore.DataBase. Scene.Capture collects logged text
 * so a test can count or search error and print lines.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TablesTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this setup runs before every test and resets
    /// the campaign index that a test may have changed. The reset and index must come before
    /// GameCore.Create, which builds the database.
    /// </summary>
    public TablesTests()
    {
        Host.Reset();
        MenuLoader.CampaignIndex = 0;
        GameCore.Create(0);
    }

    private static DataBase Db { get { return GameCore.DataBase; } }

    [Fact]
    public void DataBaseLoadsEveryTableOfTheGlobalCampaign()
    {
        // The counts are, in order: units, buildings, technologies, abilities, squads, news,
        // spawns.
        Assert.Equal(new[] { 2, 4, 2, 3, 3, 2, 2 }, new[] { Db.Units.Count(), Db.Buildings.Count(), Db.Technologies.Count(),
            Db.Abilities.Count(), Db.Squads.Count(), Db.News.Count(), Db.Spawns.Count() });
        // After the index is switched to 1, a new DataBase reads a different campaign with two
        // buildings and a single squad named "tutorial".
        MenuLoader.CampaignIndex = 1;
        var tutorial = new DataBase(0);
        Assert.Equal(2, tutorial.Buildings.Count());
        Assert.Equal("tutorial", tutorial.Squads.Single().SysName);
    }

    [Fact]
    public void LookupsKeepEachTablesCaseRuleAndLogUnknownKeys()
    {
        // Unit keys ignore case ("RAT" finds "rat"), while the exact-case lookups here and their
        // miscased failures below show the other tables match case exactly.
        Assert.Equal("rat", Db.Units["RAT"].SysName);
        Assert.NotNull(Db.Buildings["farm"]);
        Assert.NotNull(Db.Technologies["Sharp"]);
        Assert.NotNull(Db.Spawns["RatNest"]);
        Assert.NotNull(Db.News["opening"]);
        // Each of the six failed lookups returns null and logs one line starting with "Error:", so
        // the count must be exactly 6.
        var log = Scene.Capture(() =>
        {
            Assert.Null(Db.Buildings["Farm"]);
            Assert.Null(Db.Technologies["sharp"]);
            Assert.Null(Db.Spawns["ratnest"]);
            Assert.Null(Db.News["Opening"]);
            Assert.Null(Db.Abilities["Bite"]);
            Assert.Null(Db.Squads["nobody"]);
        });
        Assert.Equal(6, log.Split('\n').Count(l => l.StartsWith("Error:")));
    }

    [Fact]
    public void BuildingRowsParseEveryColumnRule()
    {
        var barracks = Db.Buildings["barracks"];
        Assert.Equal(new[] { "farm" }, barracks.ConstructionReq);
        Assert.Equal(new[] { 20f, 100f }, new[] { barracks.ResourceReq.Food, barracks.ResourceReq.Money });
        Assert.Equal(FactionRelation.Neutral, barracks.RelationRequirements.Single().FactionRelation);
        Assert.Equal(1.5f, barracks.ProductionMultipliers.Money);
        Assert.Equal(0f, barracks.ProductionAdditions.Money);
        Assert.Equal(OtherBonusType.Defence, barracks.OtherBonusPairs.Single().Bonus);
        // The second hireable entry carries a level of 2 and a Friendly relation requirement; the
        // first has none.
        var stalker = barracks.UnitsToHire[1];
        Assert.True(stalker.HasRelationReqs && stalker.Level == 2 && stalker.RelationRequirement.FactionRelation == FactionRelation.Friendly);
        Assert.False(barracks.UnitsToHire[0].HasRelationReqs);
        var gate = Db.Buildings["gate"];
        Assert.True(gate.UnConstructableByPlayer);
        Assert.Null(gate.LocalKey);
        Assert.Equal(9000, Db.Buildings["farm"].MaxPerStation);
        Assert.Equal(ConstructionType.upgrade, Db.Buildings["barracks2"].ConstructionType);
    }

    [Fact]
    public void PrintingTheTablesPrintsEveryRow()
    {
        // Both printers write one "Name= " line per row, so four buildings plus two technologies
        // give 6. Construction requirements end with "|", and resources print as f= and m=.
        var log = Scene.Capture(() => { Db.Buildings.DebugPrintDatabase(); Db.Technologies.PrintDataBase(); });
        Assert.Equal(6, log.Split('\n').Count(l => l.StartsWith("Name= ")));
        Assert.Contains("Name= barracks Type= building ReqConstr= farm| ReqRes= f=20 m=100", log);
    }

    [Fact]
    public void SquadRollRelocatesAnOverfullEchelonAndPicksAmongSameNamedPresets()
    {
        // Building the patrol squad logs "relocating" as it moves units out of an overfull echelon
        // 0. Three units stay there and the rest land in echelon 1, with four or five units in
        // total.
        var log = Scene.Capture(() =>
        {
            var patrol = Db.Squads["patrol"];
            Assert.Equal(3, patrol.Units.Count(u => u.Echelon == 0));
            Assert.Contains(patrol.Units, u => u.Echelon == 1);
            Assert.InRange(patrol.Units.Count, 4, 5);
        });
        Assert.Contains("relocating", log);
        // An echelon of 3 is rejected with a logged "WRONG ECHELON 3".
        Assert.Contains("WRONG ECHELON 3", Scene.Capture(() => UnitPair.Parse("rat:3", GlobalParser.SeparatorParameter, "x")));
        // Each raiders lookup rolls anew among same-named presets. Fifty rolls, with Distinct and
        // OrderBy, should show both "rat:4" and "stalker:10" whatever the order.
        var raiders = Enumerable.Range(0, 50).Select(i => Db.Squads["raiders"].Units[0]).ToList();
        Assert.Equal(new[] { "rat:4", "stalker:10" }, raiders.Select(u => u.UnitName + ":" + u.Exp).Distinct().OrderBy(n => n));
    }

    [Fact]
    public void UnitLevelsAndAbilitiesFollowTheRow()
    {
        var stalker = Db.Units["Stalker"];
        // Exp 5 gives level 1, 20 and 59 give level 2, and 60 gives level 3, so level 2 spans 20
        // to 59.
        Assert.Equal(new[] { 1, 2, 2, 3 }, new[] { 5, 20, 59, 60 }.Select(stalker.GetLevel));
        Assert.Equal(2, stalker.GetAbilityForLevel(2).RequireUnitLevel);
        Assert.Null(stalker.GetAbilityForLevel(3));
        Assert.Equal(new[] { -1, 50, 80, 120 }, stalker.HireCost);
        Assert.Equal(new[] { AbilityBehavior.testTankHit, AbilityBehavior.testHeal }, stalker.AiBehavior);
        // Resistance is indexed by the enum cast to int.
        Assert.Equal(0.5f, Db.Units["rat"].Resistance[(int)UnitOriginalData.ResistanceType.Poison]);
    }

    [Fact]
    public void AbilityDamageSpreadsByShape()
    {
        // At level 0, burst gives 10 to the first entry and 8 to each of eight more, while shot
        // gives 6 then 4. Bite at level 1 gives an empty array.
        Assert.Equal(new[] { 10, 8, 8, 8, 8, 8, 8, 8, 8 }, Db.Abilities["burst"].GetDamageByLvl(0));
        Assert.Equal(new[] { 6, 4 }, Db.Abilities["shot"].GetDamageByLvl(0));
        Assert.Empty(Db.Abilities["bite"].GetDamageByLvl(1));
    }

    /// <summary>
    /// Wraps a table row as a station building, constructed and active unless told otherwise.
    /// </summary>
    private static StationBuilding Built(string name, bool constructed = true, bool active = true)
    {
        return new StationBuilding { Original = Db.Buildings[name], IsConstructed = constructed, IsActive = active };
    }

    [Fact]
    public void PurchaseNeedsActiveBuildingsTechsAndRelations()
    {
        // The farm satisfies barracks' construction requirement. A Hostile Hanse relation breaks
        // its Neutral requirement, and an inactive farm also blocks purchase. IsVisible stays true
        // even for an inactive or unconstructed farm.
        var station = new Station { Owner = new Player(), Buildings = { Built("farm") } };
        Assert.True(Db.Buildings["barracks"].AvailableForPurchase(station));
        station.Owner.Relations[Faction.Hanse] = FactionRelation.Hostile;
        Assert.False(Db.Buildings["barracks"].AvailableForPurchase(station));
        station.Owner.Relations[Faction.Hanse] = FactionRelation.Neutral;
        station.Buildings[0].IsActive = false;
        Assert.False(Db.Buildings["barracks"].AvailableForPurchase(station));
        Assert.True(Db.Buildings["barracks"].IsVisible(station));
        station.Buildings[0].IsConstructed = false;
        Assert.True(Db.Buildings["barracks"].IsVisible(station));
        Assert.True(new Purchasable().IsVisible(station));
    }

    [Fact]
    public void AnUpgradeCountsForTheBuildingItStandsFor()
    {
        // With only the barracks2 upgrade built, armor is available but Sharp is not. Sharp
        // unlocks once armor is among that building's technologies, and an empty station fails the
        // tech check.
        var station = new Station { Owner = new Player(), Buildings = { Built("barracks2") } };
        Assert.True(Db.Technologies["armor"].AvailableForPurchase(station));
        Assert.False(Db.Technologies["Sharp"].AvailableForPurchase(station));
        station.Buildings[0].Technologies.Add(Db.Technologies["armor"]);
        Assert.True(Db.Technologies["Sharp"].AvailableForPurchase(station));
        station.Buildings.Add(Built("farm"));
        Assert.True(Db.Technologies["Sharp"].AvailableForPurchase(station));
        Assert.False(Db.Technologies["Sharp"].CheckTechnologyReq(new Station()));
    }

    [Fact]
    public void ResourcesAndLeadsOfAPurchase()
    {
        // Barracks needs food 20 and money 100. Money 99 fails and 100 passes, so the check is
        // inclusive.
        var builder = new Player { Resources = { Food = 20, Money = 99 } };
        Assert.False(Db.Buildings["barracks"].CheckResourceReq(builder));
        builder.Resources.Money = 100;
        Assert.True(Db.Buildings["barracks"].CheckResourceReq(builder));
        Assert.True(Db.Buildings["gate"].IsFree);
        Assert.False(Db.Buildings["farm"].IsFree);
        // These lists run forward from a row to what requires it: farm leads to barracks, armor to
        // Sharp.
        Assert.Equal(new[] { "barracks" }, Db.Buildings["farm"].LeadToBuildings);
        Assert.Equal(new[] { "Sharp" }, Db.Technologies["armor"].LeadToTechs);
    }

    [Fact]
    public void PickerFormulaParsesParametersAndRuntimeValues()
    {
        // "#(n)" parses as a TypeDependent parameter and "$(n)" as a Context parameter, with n as
        // the index. Both must be given pickers before Value is read.
        var picker = ValuePicker.Parse("[1 / 2 ^ #(0) ^ $(1)]");
        var parameters = picker.ParametrizedPickers;
        Assert.Equal(new[] { ParameterValuePicker.ParameterType.TypeDependent, ParameterValuePicker.ParameterType.Context }, parameters.Select(p => p.Type));
        Assert.Equal(new[] { 0, 1 }, parameters.Select(p => p.Index));
        parameters[0].ValuePicker = ValuePicker.Parse("3");
        parameters[1].ValuePicker = ValuePicker.Parse("0.5");
        // By these expectations ^ forms a product that binds before "/": 1 / (2 × 3 × 0.5) = 1/3.
        Assert.Equal(1f / 3, picker.Value, 5);
        // A runtime picker reads 0 until it has a unit; with the stalker row it reads 8.
        var initiative = (RuntimeValuePicker)ValuePicker.Parse("Self:Initiative");
        Assert.Equal(0, initiative.Value);
        initiative.Unit = new UnitData { UnitOriginalData = Db.Units["stalker"] };
        Assert.Single(ValuePicker.Parse("[Self:Health|1]").RuntimePickers);
        Assert.Equal(8, initiative.Value);
    }

    [Fact]
    public void PickerRangesBoundTheirValues()
    {
        // "[a|b]" is a range. The quotient runs from 2/2 = 1 to 4/1 = 4, the sum peaks at 2 + 4 =
        // 6, and the ^ product peaks at 4 × 2 = 8.
        var picker = ValuePicker.Parse("[[2|4] / [1|2]]");
        Assert.Equal(1, picker.MinimumValue);
        Assert.Equal(4, picker.MaximumValue);
        Assert.InRange(picker.Value, 1, 4);
        Assert.Equal(6, ValuePicker.Parse("[[1|2] + [2|4]]").MaximumValue);
        Assert.Equal(8, ValuePicker.Parse("[2|4]^[1|2]").MaximumValue);
    }
}
