/// <summary>
/// The map in play and its window manager, set by what builds the map.
/// </summary>
public static class MapCore
{
    public static Map Map { get; set; }
    public static InterfaceManager InterfaceManager { get; set; }
}
