public enum UnitAction
{
    Hire
}
