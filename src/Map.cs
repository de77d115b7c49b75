/// <summary>
/// The map's GUI and the human player, each set from outside.
/// </summary>
public class Map
{
    public MapGui MapGui { get; set; }
    public Player HumanPlayer { get; set; }
}
