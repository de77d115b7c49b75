public enum UnitAnimationType
{
    movestart,
    attack,
    getdamage
}
