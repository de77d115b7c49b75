/// <summary>
/// Whether a building stands on its own or as an upgrade.
/// </summary>
public enum ConstructionType {
    building,
    upgrade
}
