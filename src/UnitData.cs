/// <summary>
/// A unit in play: its table row, its level and its state on the map.
/// </summary>
public class UnitData {
    public UnitOriginalData UnitOriginalData;
    public int Level = 1;
    public UnitXmlData XmlData = new UnitXmlData();

    /// <summary>
    /// The unit's own value of a characteristic; no affector adds a bonus here.
    /// </summary>
    public float GetParameter(CharacteristicType type, bool isInAffector) {
        switch (type) {
            case CharacteristicType.Health:
                return UnitOriginalData.Health;
            case CharacteristicType.Initiative:
                return UnitOriginalData.Initiative;
            default:
                return 0;
        }
    }
}
