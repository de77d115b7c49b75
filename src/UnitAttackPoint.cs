public enum UnitAttackPoint
{
    Weapon
}
