/// <summary>
/// Holds the current battle's turn order where any code can read or replace it.
/// </summary>
public static class BattleCore
{
    public static BattleController BattleController { get; set; }
}
