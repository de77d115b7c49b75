public static class Constants {
    public static bool IsPremium = false;
    public static bool IsPolishVersion = false;
    public static bool IsSamsung = false;
    public static bool IsMagicSamsung = false;

    /// <summary>
    /// Echelons of both sides of a battle; a squad stands on half of them.
    /// </summary>
    public static int EchelonCount = 6;
    public static int EchelonSize = 3;
    public static int MaxSquadCapacity = EchelonCount / 2 * EchelonSize;
}
