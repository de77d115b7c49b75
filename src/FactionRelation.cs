/// <summary>
/// Ordered from worst to best; requirements compare with it.
/// </summary>
public enum FactionRelation {
    Hostile,
    Neutral,
    Friendly
}
