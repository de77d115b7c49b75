using System.Collections.Generic;

public class Station {
    public Player Owner;
    public List<StationBuilding> Buildings = new List<StationBuilding>();
}
