/// <summary>
/// A point on the map; the class declares no members.
/// </summary>
public class MapPoint
{
}
