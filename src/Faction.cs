/// <summary>
/// Factions players belong to and key their relations by; only Hanse.
/// </summary>
public enum Faction {
    Hanse
}
