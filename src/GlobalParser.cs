/// <summary>
/// Separators of the table cells, and the parsers of the spawn table's cells.
/// </summary>
public static class GlobalParser {
    public static char[] SeparatorColumns = { ',' };
    public static char[] SeparatorList = { '/' };
    public static char[] SeparatorParameter = { ':' };
    public static char[] SeparatorArguments = { '|' };

    public static Condition ParseCondition(string source) {
        return new Condition();
    }

    public static SquadBehaviour ParseSquadBehaviour(string source) {
        return new SquadBehaviour();
    }
}
