public class SpawnOriginalData {
    public string SystemName;
    public string Tag;
    public string Place;
    public Condition OpenCondition;
    public Condition CloseCondition;
    public SquadBehaviour Behaviour;
    public int Delay;
    public int Period;
    public int Charges;
    public string Squad;
    public string Icon;
}
