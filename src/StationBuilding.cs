using System.Collections.Generic;

public class StationBuilding {
    public BuildingOriginalData Original;
    public List<TechnologyData> Technologies = new List<TechnologyData>();
    public bool IsConstructed;
    public bool IsActive;
}
