/// <summary>
/// An ability cell of the unit table: the ability's name and the unit level it needs, as "shot:2".
/// </summary>
public class AbilityRequirementsInfo {
    public int RequireUnitLevel;

    public AbilityRequirementsInfo(string source) {
        RequireUnitLevel = int.Parse(source.Split(GlobalParser.SeparatorParameter)[1]);
    }
}
