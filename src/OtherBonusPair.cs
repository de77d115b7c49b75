/// <summary>
/// One extra building bonus: which kind it is and its float value.
/// </summary>
public class OtherBonusPair {
    public OtherBonusType Bonus;
    public float Value;
}
