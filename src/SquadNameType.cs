public enum SquadNameType
{
    None
}
