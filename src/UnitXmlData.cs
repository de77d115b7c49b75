public class UnitXmlData {
    public bool CanMoveThisTurn;
}
