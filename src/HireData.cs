/// <summary>
/// Pairs a unit with the hiring entry it comes from.
/// </summary>
public class HireData
{
    public UnitData Unit;
    public UnitToHire HireInfo;
}
