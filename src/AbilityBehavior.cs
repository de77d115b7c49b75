/// <summary>
/// Ability behaviours; each value's int is its declared position, from 0.
/// </summary>
public enum AbilityBehavior {
    testArrowDeadly,
    testTankHit,
    testHeal
}
