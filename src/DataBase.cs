/// <summary>
/// Holds one table of each kind of game data for a campaign, all built once in the constructor
/// behind private setters. The building, news, spawn and squad tables read and parse their rows
/// inside their own constructors, so creating a DataBase loads that data at once; MapTransitionData
/// is built without a campaign index.
/// </summary>
public class DataBase {
    public UnitDataBase Units { get; private set; }
    public AbilityDataBase Abilities { get; private set; }
    public BuildingDataBase Buildings { get; private set; }
    public TechnologyDataBase Technologies { get; private set; }
    public SpawnDataBase Spawns { get; private set; }
    public SquadPresetDataBase Squads { get; private set; }
    public NewsDataBase News { get; private set; }
    public QuestsDataBase Quests { get; private set; }
    public MapTransitionData MapTransitionData { get; private set; }

    public DataBase(int campaignIndex) {
        Buildings = new BuildingDataBase(campaignIndex);
        Technologies = new TechnologyDataBase(campaignIndex);
        Units = new UnitDataBase(campaignIndex);
        Abilities = new AbilityDataBase(campaignIndex);
        Squads = new SquadPresetDataBase(campaignIndex);
        News = new NewsDataBase(campaignIndex);
        Spawns = new SpawnDataBase(campaignIndex);
        Quests = new QuestsDataBase(campaignIndex);
        MapTransitionData = new MapTransitionData();
    }
}
