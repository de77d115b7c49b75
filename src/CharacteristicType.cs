/// <summary>
/// Unit characteristics that a parameter lookup can name, such as Initiative for turn order.
/// </summary>
public enum CharacteristicType {
    Health,
    Initiative,
    BonusResistance
}
